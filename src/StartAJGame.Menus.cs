using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu templates: the stage select page, the level select screen, the LevelSelector and the
/// four comics, with the placeholder art they use.
/// </summary>
public partial class StartAJGame
{
    /// <summary>
    /// The menu sprites, added to GameGUI: the school board, the boards' score parts, the level
    /// tiles, the comic buttons and the comics' teacher, bubble and texts.
    /// </summary>
    static readonly string[] MenuGUISprites = { "StageSelectionSchoolStageBox", "StageSelectionScoreBoard_160_70",
        "StageSelectionPlunger_30_30", "StageSelectionScore_30_30", "level_selection_tile",
        "level_selection_plunger_30_30", "level_selection_comic_160_60", "comic_teacher_100_200",
        "comic_speech_bubble_300_200", "comic_text_1_500_100", "comic_text_2_500_100", "comic_text_3_500_100",
        "comic_text_4_500_100" };

    /// <summary>
    /// The frames of the comics' janitor clip, added to Characters.
    /// </summary>
    static readonly string[] MenuCharacterSprites = { "comic_janitor_talk_01", "comic_janitor_talk_02", "comic_janitor_talk_03" };

    /// <summary>
    /// The stage select page: the first screen and the level select's back button make copies.
    /// </summary>
    GameObject StageSelectPage;

    /// <summary>
    /// A template on the GUI layer.
    /// </summary>
    GameObject MenuTemplate(string Name)
    {
        GameObject Made = Template(Name);
        Made.layer = LayerMask.NameToLayer("GUI");
        return Made;
    }

    /// <summary>
    /// A child showing sprite Name of a collection.
    /// </summary>
    tk2dSprite MenuSprite(GameObject Parent, string Name, float X, float Y, tk2dSpriteCollectionData From, string Sprite)
    {
        tk2dSprite Made = Child(Parent, Name, X, Y).AddComponent<tk2dSprite>();
        Made.SetSprite(From, Sprite);
        return Made;
    }

    /// <summary>
    /// A tappable GameGUI sprite child: a box of the sprite's size, tagged "UI_Item".
    /// </summary>
    GameObject MenuButton(GameObject Parent, string Name, float X, float Y, string Sprite)
    {
        GameObject Made = MenuSprite(Parent, Name, X, Y, GameGUI, Sprite).gameObject;
        Made.AddComponent<BoxCollider2D>();
        Made.tag = "UI_Item";
        return Made;
    }

    /// <summary>
    /// Sets a script's public fields by name, pairs of name and value, as Unity's serializer fills
    /// them from a scene: the four boards and the four comics have the same fields but no common
    /// base class.
    /// </summary>
    static void MenuWire(Component Script, params object[] NamesAndValues)
    {
        for (int i = 0; i < NamesAndValues.Length; i += 2)
        {
            Script.GetType().GetField((string)NamesAndValues[i]).SetValue(Script, NamesAndValues[i + 1]);
        }
    }

    /// <summary>
    /// The stage select page: the fade-in, the fade-out with the level select to open, and the title
    /// music on its root; page one holds the school, office, hospital and restaurant boards, page
    /// two, one shift (10.35) to the right, the two extra stage boxes; the shift button slides them,
    /// its sprite flipped so that the first tap shows page two. A board takes taps on itself and
    /// shows its plungers and best score below; a locked board's score parts start hidden and stay
    /// so, since only the unlocked boards are faded in.
    /// </summary>
    GameObject MakeStageSelectPage(GameObject LevelSelectScreen)
    {
        GameObject Root = MenuTemplate("StageSelect");
        StageSelectFadeIn FadeIn = Root.AddComponent<StageSelectFadeIn>();
        GoToLevelSelect Selector = Root.AddComponent<GoToLevelSelect>();
        Root.AddComponent<PlayStartScreenMusic>();
        Selector.DestroyMe = Root;
        Selector.LevelSelectPrefab = LevelSelectScreen;
        GameObject PageOne = Child(Root, "StageSelect01", 0f, 0f);
        GameObject PageTwo = Child(Root, "StageSelect02", 10.35f, 0f);

        // Copies get lists of their own, so the two scripts may share them here.
        List<tk2dSprite>[] Fades = { FadeIn.SpritesToFade, Selector.OfficeBoard = FadeIn.OfficeBoard,
            Selector.HospitalBoard = FadeIn.HospitalBoard, Selector.RestaurantBoard = FadeIn.RestaurantBoard };
        string[] Stages = { "School", "Office", "Hospital", "Restaurant" };
        System.Type[] Logic = { typeof(Schoollogic), typeof(OfficeLogic), typeof(HospitalLogic), typeof(RestaurantLogic) };
        string[] Holders = { "FirstStageHolder", "SecondStageHolder", "ThirdStageHolder", "FourthStageHolder" };
        for (int i = 0; i < 4; i++)
        {
            GameObject Board = MenuButton(PageOne, Stages[i], -3.75f + 2.5f * i, 0.8f,
                "StageSelection" + Stages[i] + "StageBox" + (i == 0 ? "" : "_locked"));
            tk2dSprite BG = MenuSprite(Board, "ScoreBoard", 0f, -1.4f, GameGUI, "StageSelectionScoreBoard_160_70");
            tk2dSprite Plunger = MenuSprite(Board, "PlungerIcon", -0.5f, -1.25f, GameGUI, "StageSelectionPlunger_30_30");
            tk2dSprite Score = MenuSprite(Board, "ScoreIcon", -0.5f, -1.55f, GameGUI, "StageSelectionScore_30_30");
            tk2dTextMesh Plungers = Child(Board, "Plungers", 0.2f, -1.25f).AddComponent<tk2dTextMesh>();
            tk2dTextMesh Number = Child(Board, "Number", 0.2f, -1.55f).AddComponent<tk2dTextMesh>();
            if (i > 0)
            {
                BG.color = Plunger.color = Score.color = Plungers.color = Number.color = Color.clear;
            }
            Fades[i].AddRange(new[] { Board.GetComponent<tk2dSprite>(), BG, Plunger, Score });
            MenuWire(Board.AddComponent(Logic[i]), "Selector", Selector, "Sprite", Board.GetComponent<tk2dSprite>(),
                "NumberOfPlungers", Plungers, "MaxScore", Number, "ScoreGraphic", Score, "BGGraphic", BG, "PlungerGraphic", Plunger);
            MenuWire(FadeIn, Stages[i] + "Number", Number, Stages[i] + "Plungers", Plungers, Holders[i], Board);
            MenuWire(Selector, Stages[i] + "Number", Number, Stages[i] + "Plungers", Plungers);
        }

        GameObject[] Extras = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            tk2dSprite Box = MenuSprite(PageTwo, "ExtraStage0" + (i + 1), -1.25f + 2.5f * i, 0.8f, GameGUI, "StageSelectionExtraStageBox");
            Box.gameObject.AddComponent<ExtraStageLogic>().Sprite = Box;
            MenuWire(FadeIn, "ExtraStage0" + (i + 1), Box);
            Extras[i] = Box.gameObject;
        }
        FadeIn.FifthStageHolder = Extras[0];
        FadeIn.SixthStageHolder = Extras[1];

        GameObject Shift = MenuButton(Root, "StageShiftButton", 4.5f, -3.2f, "StageSelectionShiftButton");
        Shift.GetComponent<tk2dSprite>().FlipX = true;
        StageShiftButton Shifter = Shift.AddComponent<StageShiftButton>();
        Shifter.StageSelect01 = PageOne.transform;
        Shifter.StageSelect02 = PageTwo.transform;
        FadeIn.StageShiftButton = Shift;
        FadeIn.SpritesToFade.Add(Shift.GetComponent<tk2dSprite>());
        Selector.FadeOutList = new List<tk2dSprite>(FadeIn.SpritesToFade) { FadeIn.ExtraStage01, FadeIn.ExtraStage02 };
        return Root;
    }

    /// <summary>
    /// The level select screen (also the stage select page, which its back button makes): under
    /// SectionHolder four sections 12 units apart, each with its stage's ten tiles (the tile, its
    /// number 1 to 10 within the stage and three plungers below) and its comic button; the back
    /// button at the top left.
    /// </summary>
    GameObject MakeLevelSelectScreen()
    {
        GameObject Root = MenuTemplate("LevelSelect");
        GameObject Holder = Child(Root, "SectionHolder", 12f, 0f);
        Root.AddComponent<LevelSelectionDrag>().SectionHolder = Holder.transform;
        System.Type[] ComicButtons = { typeof(ComicSchoolButton), typeof(ComicOfficeButton), typeof(ComicHospitalButton), typeof(ComicRestaurantButton) };
        for (int s = 0; s < 4; s++)
        {
            GameObject Section = Child(Holder, "Section" + (s + 1), 12f * s, 0f);
            for (int i = 0; i < 10; i++)
            {
                GameObject Tile = MenuButton(Section, "Tile" + (s * 10 + i + 1), -3.2f + 1.6f * (i % 5), i < 5 ? 1.2f : -0.6f, "level_selection_tile");
                LevelSelectTile Script = Tile.AddComponent<LevelSelectTile>();
                Script.LevelRepresenting = s * 10 + i + 1;
                Script.MainSprite = Tile.GetComponent<tk2dSprite>();
                Script.Number = MenuSprite(Tile, "Number", 0f, 0f, GameGUI, "level_selection_numbers_" + (i + 1));
                Script.FirstPlunger = MenuSprite(Tile, "Plunger1", -0.35f, -0.65f, GameGUI, "level_selection_plunger_30_30");
                Script.SecondPlunger = MenuSprite(Tile, "Plunger2", 0f, -0.65f, GameGUI, "level_selection_plunger_30_30");
                Script.ThirdPlunger = MenuSprite(Tile, "Plunger3", 0.35f, -0.65f, GameGUI, "level_selection_plunger_30_30");
            }
            MenuWire(MenuButton(Section, "ComicButton", 0f, -2.5f, "level_selection_comic_160_60").AddComponent(ComicButtons[s]), "LevelSelect", Root);
        }
        LevelSelectBackButton Back = MenuButton(Root, "BackButton", -4.4f, 3.2f, "level_selection_back").AddComponent<LevelSelectBackButton>();
        Back.DestroyMe = Root;
        Back.CreateMe = StageSelectPage = MakeStageSelectPage(Root);
        return Root;
    }

    /// <summary>
    /// The LevelSelector with the 40 level templates; scaled to the screen so that the fade sprite
    /// it adds covers it.
    /// </summary>
    GameObject MakeLevelSelector()
    {
        GameObject Root = MenuTemplate("LevelSelector");
        Root.transform.localScale = new Vector3(10.24f, 7.68f, 1f);
        LevelSelector Selector = Root.AddComponent<LevelSelector>();
        Selector.AllTheLevels = MakeLevels();
        return Root;
    }

    /// <summary>
    /// A comic of its stage: the janitor (sprite and an animator stopped on the comics' janitor
    /// clip, stepped by the script) walking in from the left, the enemies (a germ and a dirt)
    /// from the right, the speech bubble and the stage's text; the script places them at start.
    /// </summary>
    GameObject MakeComic(string Name, System.Type Script, int Stage)
    {
        GameObject Root = MenuTemplate(Name);
        GameObject Janitor = Child(Root, "Janitor", -7.05f, -1.2f);
        tk2dSpriteAnimator.AddComponent(Janitor, CharacterAnimations, ComicJanitorClip()).Stop();
        GameObject Enemies = Child(Root, "Enemies", 9.35f, -0.5f);
        MenuSprite(Enemies, "Germ", -0.6f, 0f, Characters, "germ_idle_01");
        MenuSprite(Enemies, "Dirt", 0.6f, 0f, Characters, "dirt_idle_01");
        MenuWire(Root.AddComponent(Script), "ParentObject", Root, "Janitor", Janitor.GetComponent<tk2dSprite>(),
            "JanitorAnimator", Janitor.GetComponent<tk2dSpriteAnimator>(), "JanitorPosition", Janitor.transform,
            "SpeechBubble", MenuSprite(Root, "SpeechBubble", -2f, 1f, GameGUI, "comic_speech_bubble_300_200"),
            "YellowText", MenuSprite(Root, "Text", 8f, -2.44f, GameGUI, "comic_text_" + Stage + "_500_100").transform,
            "Enemies", Enemies.transform);
        return Root;
    }

    /// <summary>
    /// The school comic: a comic with the teacher and the four children at their desks, whom the
    /// enemies chase off.
    /// </summary>
    GameObject MakeSchoolComic()
    {
        GameObject Root = MakeComic("ComicSchool", typeof(FirstStageComic), 1);
        FirstStageComic Comic = Root.GetComponent<FirstStageComic>();
        Comic.Teacher = MenuSprite(Root, "Teacher", 3.8f, 0.2f, GameGUI, "comic_teacher_100_200");
        string[] Children = { "ChildrenOne", "ChildrenTwo", "ChildrenThree", "ChildrenFour" };
        float[] X = { -3.9f, -1.91f, 0.105f, 2.075f }, Y = { -0.79f, -1.08f, -0.79f, -1.14f };
        for (int i = 0; i < 4; i++)
        {
            tk2dSprite Child = MenuSprite(Root, Children[i], X[i], Y[i], Scenery, "Stage1Student" + (i + 1));
            MenuWire(Comic, Children[i], Child, Children[i] + "Position", Child.transform);
        }
        return Root;
    }

    /// <summary>
    /// The id of the comics' janitor clip in CharacterAnimations ("ComicJanitor_Talk", looping over
    /// its three frames), added on first use.
    /// </summary>
    int ComicJanitorClip()
    {
        int Id = CharacterAnimations.GetClipIdByName("ComicJanitor_Talk");
        if (Id >= 0)
        {
            return Id;
        }
        tk2dSpriteAnimationClip Clip = new tk2dSpriteAnimationClip();
        Clip.name = "ComicJanitor_Talk";
        Clip.fps = 6f;
        Clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
        Clip.frames = System.Array.ConvertAll(MenuCharacterSprites, Sprite => new tk2dSpriteAnimationFrame
            { spriteCollection = Characters, spriteId = Characters.GetSpriteIdByName(Sprite) });
        List<tk2dSpriteAnimationClip> Clips = new List<tk2dSpriteAnimationClip>(CharacterAnimations.clips) { Clip };
        CharacterAnimations.clips = Clips.ToArray();
        return Clips.Count - 1;
    }
}
