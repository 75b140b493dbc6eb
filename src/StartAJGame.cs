using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The start class the host creates, as the scene would hold it. Awake builds what Unity's scene
/// and project settings would hold: the cameras, touch input, the global objects, the layer
/// collisions, the placeholder art, a template under the inactive "Prefabs" object for every
/// PoolTag and the RuePool filled with them, then shows the first screen.
/// </summary>
public class StartAJGame : MonoBehaviour
{
    public static StartAJGame Instance;

    public tk2dSpriteCollectionData GameGUI;
    public tk2dSpriteCollectionData Characters;
    public tk2dSpriteCollectionData Blocks;
    public tk2dSpriteCollectionData Scenery;
    /// <summary>
    /// The 19 tips the win screen picks from by id.
    /// </summary>
    public tk2dSpriteCollectionData Tips;
    /// <summary>
    /// An idle clip for each janitor colour, germ, dirt and their kings.
    /// </summary>
    public tk2dSpriteAnimation CharacterAnimations;

    public PhysicsMaterial2D BlockMaterial;
    public PhysicsMaterial2D JanitorMaterial;
    public PhysicsMaterial2D JanitorsSolidMaterial;

    public CameraControl TheCamera;
    public GameObject LevelSelectPreFab;
    /// <summary>
    /// Inactive holder of every template, so templates never run; their copies do.
    /// </summary>
    public GameObject Prefabs;

    void Awake()
    {
        Instance = this;
        int GUILayer = LayerMask.NameToLayer("GUI");
        int JanitorsLayer = LayerMask.NameToLayer("Janitors");

        GameObject MainObject = new GameObject("Main Camera");
        MainObject.tag = "MainCamera";
        Camera Main = MainObject.AddComponent<Camera>();
        Main.orthographic = true;
        Main.cullingMask = ~(1 << GUILayer);
        TheCamera = MainObject.AddComponent<CameraControl>();
        CameraControl.ResetZoomAndPos();

        GameObject GUIObject = new GameObject("GUI Camera");
        GUIObject.transform.position = new Vector3(0f, 0f, -10f);
        Camera GUICamera = GUIObject.AddComponent<Camera>();
        GUICamera.orthographic = true;
        GUICamera.orthographicSize = 3.84f;
        GUICamera.cullingMask = 1 << GUILayer;

        // Filled while inactive, so EasyTouch and RueGlobal wake up with their settings in place.
        GameObject TouchObject = new GameObject("EasyTouch");
        TouchObject.SetActive(false);
        TouchObject.AddComponent<EasyTouch>().touchCameras = new List<ECamera> { new ECamera(GUICamera, true), new ECamera(Main, false) };
        TouchObject.SetActive(true);

        GameObject GlobalObject = new GameObject("RueGlobal");
        GlobalObject.SetActive(false);
        RueGlobal Globals = GlobalObject.AddComponent<RueGlobal>();
        foreach (GlobalIntTag Tag in System.Enum.GetValues(typeof(GlobalIntTag)))
        {
            if (Tag != GlobalIntTag.NONE) { Globals.Integers.Add(new GlobalInt { Name = Tag.ToString() }); }
        }
        GlobalObject.SetActive(true);

        new GameObject("RueTimer").AddComponent<RueTimer>();
        new GameObject("Sound").AddComponent<AJSound>();
        new GameObject("AllUserData").AddComponent<AllUserData>();
        new GameObject("AJFacebook").AddComponent<AJFacebook>();
        // A plain class: constructing it sets Instance and asks the store for the products.
        new InAppPurchaseHandler();

        // The project settings: queuing janitors never touch each other, and GUI touches nothing.
        Physics2D.IgnoreLayerCollision(JanitorsLayer, JanitorsLayer);
        for (int Layer = 0; Layer < 32; Layer++) { Physics2D.IgnoreLayerCollision(GUILayer, Layer); }

        Prefabs = new GameObject("Prefabs");
        Prefabs.SetActive(false);
        BlockMaterial = Material2D(0.05f, 0.6f);
        JanitorMaterial = Material2D(0.3f, 0.4f);
        JanitorsSolidMaterial = Material2D(0f, 0.8f);
        MakeArt();

        GameObject PoolObject = new GameObject("RuePool");
        PoolObject.SetActive(false);
        PoolObject.AddComponent<RuePool>().Pools = MakeTemplates();
        PoolObject.SetActive(true);

        ShowFirstScreen();
    }

    static PhysicsMaterial2D Material2D(float Bounciness, float Friction)
    {
        PhysicsMaterial2D Made = new PhysicsMaterial2D();
        Made.bounciness = Bounciness;
        Made.friction = Friction;
        return Made;
    }

    /// <summary>
    /// Blank placeholder art: every sprite name the scripts and templates use, sized by the _W_H
    /// its name ends with, else 100 x 100 pixels (100 pixels a unit).
    /// </summary>
    void MakeArt()
    {
        List<string> GUINames = new List<string> { "FaceOut", "level_selection_back", "PowerUp_0",
            "GamePlaySound_button", "GamePlayNoSound_button", "ScorePlunger2", "ScorePlunger3",
            "StageSelectionExtraStageBox", "StageSelectionShiftButton", "StageSelectionShiftButton_off",
            "StageSelectionOfficeStageBox", "StageSelectionOfficeStageBox_locked",
            "StageSelectionHospitalStageBox", "StageSelectionHospitalStageBox_locked",
            "StageSelectionRestaurantStageBox", "StageSelectionRestaurantStageBox_locked",
            "ClickParticles/0", "ClickParticles/2", "ClickParticles/3", "ClickParticles/4", "ClickParticles/6" };
        for (int i = 1; i <= 10; i++) { GUINames.Add("level_selection_numbers_" + i); }
        for (int i = 1; i <= 9; i++) { GUINames.Add("pause_" + i); }
        for (int i = 1; i <= 4; i++) { GUINames.Add("pause_stage" + i + "title"); }
        GUINames.AddRange(LevelGUISprites);
        GUINames.AddRange(MenuGUISprites);
        GUINames.AddRange(ScreenGUISprites);
        GameGUI = Collection("GameGUI", GUINames);

        // Each clip loops over three frames, NAME_01 to NAME_03; germs take sprite 0 before their
        // animator sets their own.
        string[] Clips = { "Germ_Idle", "Dirt_Idle", "KingGerm_Idle", "KingDirt_Idle", "RedJanitor_Idle",
            "BlueJanitor_Idle", "YellowJanitor_Idle", "GreenJanitor_Idle", "PinkJanitor_Idle", "ComicJanitor_Talk" };
        string[] Frames = { "germ_idle", "dirt_idle", "king_germ_idle", "king_dirt_idle", "red_janitor_blink",
            "blue_janitor_blink", "yellow_janitor_blink", "green_janitor_blink", "pink_janitor_blink", "comic_janitor_talk" };
        List<string> CharacterNames = new List<string>();
        foreach (string Frame in Frames)
        {
            for (int f = 1; f <= 3; f++) { CharacterNames.Add(Frame + "_0" + f); }
        }
        Characters = Collection("Characters", CharacterNames);

        // Width 1 (80 px) blocks are 1..8 high, width 2 (160 px) ones 2..8; earth has no damaged art.
        List<string> BlockNames = new List<string> { "dynamite100_160_160", "dynamite75_160_160", "dynamite25_160_160" };
        foreach (string Mat in new[] { "metal", "wood", "glass", "earth" })
        {
            foreach (int W in new[] { 80, 160 })
            {
                for (int H = W; H <= 640; H += 80)
                {
                    foreach (int Health in Mat == "earth" ? new[] { 100 } : new[] { 100, 75, 25 })
                    {
                        BlockNames.Add(Mat + Health + "_" + W + "_" + H);
                    }
                }
            }
        }
        Blocks = Collection("Blocks", BlockNames);

        List<string> SceneryNames = new List<string> { "slingshot_front_rubber_240_160", "slingshot_back_rubber_240_160",
            "Stage1Student1", "Stage1Student2", "Stage1Student3", "Stage1Student4", "Stage1EmtyDesk" };
        SceneryNames.AddRange(LevelScenerySprites);
        Scenery = Collection("Scenery", SceneryNames);

        List<string> TipNames = new List<string>();
        for (int i = 0; i < 19; i++) { TipNames.Add("tip_" + i); }
        Tips = Collection("Tips", TipNames);

        CharacterAnimations = new GameObject("CharacterAnimations").AddComponent<tk2dSpriteAnimation>();
        CharacterAnimations.clips = new tk2dSpriteAnimationClip[Clips.Length];
        for (int i = 0; i < Clips.Length; i++)
        {
            tk2dSpriteAnimationClip Clip = new tk2dSpriteAnimationClip();
            Clip.name = Clips[i];
            Clip.frames = new tk2dSpriteAnimationFrame[3];
            for (int f = 0; f < 3; f++)
            {
                Clip.frames[f] = new tk2dSpriteAnimationFrame();
                Clip.frames[f].spriteCollection = Characters;
                Clip.frames[f].spriteId = i * 3 + f;
            }
            Clip.fps = 6f;
            Clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
            CharacterAnimations.clips[i] = Clip;
        }
    }

    /// <summary>
    /// A blank collection of the given sprites; a name ending in _W_H is W x H pixels, any other
    /// 100 x 100, anchored at its centre.
    /// </summary>
    static tk2dSpriteCollectionData Collection(string Name, List<string> Names)
    {
        Rect[] Regions = new Rect[Names.Count];
        Vector2[] Anchors = new Vector2[Names.Count];
        for (int i = 0; i < Names.Count; i++)
        {
            string[] Parts = Names[i].Split('_');
            int W = 100, H = 100, PW, PH;
            if (Parts.Length > 2 && int.TryParse(Parts[Parts.Length - 2], out PW) && int.TryParse(Parts[Parts.Length - 1], out PH))
            {
                W = PW;
                H = PH;
            }
            Regions[i] = new Rect(0f, 0f, W, H);
            Anchors[i] = new Vector2(W / 2f, H / 2f);
        }
        tk2dSpriteCollectionData Made = tk2dSpriteCollectionData.CreateFromTexture(new Texture2D(1, 1),
            tk2dSpriteCollectionSize.PixelsPerMeter(100), Names.ToArray(), Regions, Anchors);
        Made.name = Name;
        return Made;
    }

    /// <summary>
    /// One pool per PoolTag, in tag order as RuePool needs; the particles keep two copies ready.
    /// </summary>
    List<RueSinglePool> MakeTemplates()
    {
        List<RueSinglePool> Pools = new List<RueSinglePool>();
        foreach (PoolTag Tag in System.Enum.GetValues(typeof(PoolTag)))
        {
            RueSinglePool Pool = new RueSinglePool();
            Pool.Name = Tag.ToString();
            Pool.Prefab = TemplateFor(Tag);
            Pool.PreInstanceCount = Tag >= PoolTag.Particle ? 2 : 0;
            Pools.Add(Pool);
        }
        return Pools;
    }

    /// <summary>
    /// The template of a pool: the menus', the level's, or else one of the screens a level opens.
    /// </summary>
    GameObject TemplateFor(PoolTag Tag)
    {
        switch (Tag)
        {
            case PoolTag.LevelSelector: return MakeLevelSelector();
            case PoolTag.LevelSelectScreen: return LevelSelectPreFab = MakeLevelSelectScreen();
            case PoolTag.ComicSchool: return MakeSchoolComic();
            case PoolTag.ComicOffice: return MakeComic("ComicOffice", typeof(SecondStageComic), 2);
            case PoolTag.ComicHospital: return MakeComic("ComicHospital", typeof(ThirdStageComic), 3);
            case PoolTag.ComicRestaurant: return MakeComic("ComicRestaurant", typeof(FourthStageComic), 4);
            case PoolTag.OptionsButton: case PoolTag.SoundButton: case PoolTag.HelpButton: case PoolTag.FENLERELButton:
            case PoolTag.IAPButton: case PoolTag.scrubberbutton: case PoolTag.sprayButton: case PoolTag.ScoreBar:
            case PoolTag.HighScorebanner: case PoolTag.PowerHelper: case PoolTag.ScrubberListener: case PoolTag.SprayListener:
            case PoolTag.Holder: case PoolTag.RubberBandPiece: case PoolTag.ScrubberGraphic: case PoolTag.SprayAnimation:
            case PoolTag.Particle: case PoolTag.DeathParticle: case PoolTag.Blitzparticle: case PoolTag.Explosion:
            case PoolTag.ExplosionParticle: return LevelTemplate(Tag);
            default: return ScreenTemplate(Tag);
        }
    }

    /// <summary>
    /// A new object already under Prefabs, so components added to it do not run.
    /// </summary>
    GameObject Template(string Name)
    {
        GameObject Made = new GameObject(Name);
        Made.transform.parent = Prefabs.transform;
        return Made;
    }

    /// <summary>
    /// A template on the GUI layer.
    /// </summary>
    GameObject GUITemplate(string Name)
    {
        GameObject Made = Template(Name);
        Made.layer = LayerMask.NameToLayer("GUI");
        return Made;
    }

    /// <summary>
    /// A new child at local x, y on the parent's layer.
    /// </summary>
    GameObject Child(GameObject Parent, string Name, float X, float Y)
    {
        GameObject Made = new GameObject(Name);
        Made.layer = Parent.layer;
        Made.transform.parent = Parent.transform;
        Made.transform.localPosition = new Vector3(X, Y, 0f);
        return Made;
    }

    /// <summary>
    /// Gives the level its stage's background sprite (bgType 1 school, 2 office, 3 hospital,
    /// 4 restaurant) and the floor it stands on, both on the level's tree so they go with it. The
    /// floor is a kinematic box 30 x 1 whose top DontMove pins at y -4.05, where the levels stand.
    /// </summary>
    public void SetBGSprite(GameObject level, int bgType)
    {
        GameObject Background = new GameObject("Background");
        Background.transform.parent = level.transform;
        Background.transform.position = new Vector3(0f, 4.95f, 0f);
        tk2dSprite Sprite = Background.AddComponent<tk2dSprite>();
        Sprite.SetSprite(Scenery, LevelScenerySprites[bgType - 1]);
        Sprite.SortingOrder = -10;

        GameObject Floor = new GameObject("Floor");
        Floor.transform.parent = level.transform;
        Floor.transform.position = new Vector3(0f, -4.05f, 0f);
        Floor.AddComponent<Rigidbody2D>().isKinematic = true;
        BoxCollider2D Box = Floor.AddComponent<BoxCollider2D>();
        Box.size = new Vector2(30f, 1f);
        Box.center = new Vector2(0f, -0.5f);
        Box.sharedMaterial = BlockMaterial;
        Floor.AddComponent<DontMove>();
    }

    /// <summary>
    /// Shows the first screen, a copy of the stage select page.
    /// </summary>
    void ShowFirstScreen()
    {
        Instantiate(StageSelectPage);
    }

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
    /// The stage select page: the first screen and the level select's back button make copies.
    /// </summary>
    GameObject StageSelectPage;

    /// <summary>
    /// A child showing sprite Name of a collection.
    /// </summary>
    tk2dSprite Pic(GameObject Parent, string Name, float X, float Y, tk2dSpriteCollectionData From, string Sprite)
    {
        tk2dSprite Made = Child(Parent, Name, X, Y).AddComponent<tk2dSprite>();
        Made.SetSprite(From, Sprite);
        return Made;
    }

    /// <summary>
    /// A tappable GameGUI sprite child: a box of the sprite's size, tagged "UI_Item".
    /// </summary>
    GameObject Button(GameObject Parent, string Name, float X, float Y, string Sprite)
    {
        return Tappable(Pic(Parent, Name, X, Y, GameGUI, Sprite).gameObject);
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
        GameObject Root = GUITemplate("StageSelect");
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
            GameObject Board = Button(PageOne, Stages[i], -3.75f + 2.5f * i, 0.8f,
                "StageSelection" + Stages[i] + "StageBox" + (i == 0 ? "" : "_locked"));
            tk2dSprite BG = Pic(Board, "ScoreBoard", 0f, -1.4f, GameGUI, "StageSelectionScoreBoard_160_70");
            tk2dSprite Plunger = Pic(Board, "PlungerIcon", -0.5f, -1.25f, GameGUI, "StageSelectionPlunger_30_30");
            tk2dSprite Score = Pic(Board, "ScoreIcon", -0.5f, -1.55f, GameGUI, "StageSelectionScore_30_30");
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
            tk2dSprite Box = Pic(PageTwo, "ExtraStage0" + (i + 1), -1.25f + 2.5f * i, 0.8f, GameGUI, "StageSelectionExtraStageBox");
            Box.gameObject.AddComponent<ExtraStageLogic>().Sprite = Box;
            MenuWire(FadeIn, "ExtraStage0" + (i + 1), Box);
            Extras[i] = Box.gameObject;
        }
        FadeIn.FifthStageHolder = Extras[0];
        FadeIn.SixthStageHolder = Extras[1];

        GameObject Shift = Button(Root, "StageShiftButton", 4.5f, -3.2f, "StageSelectionShiftButton");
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
        GameObject Root = GUITemplate("LevelSelect");
        GameObject Holder = Child(Root, "SectionHolder", 12f, 0f);
        Root.AddComponent<LevelSelectionDrag>().SectionHolder = Holder.transform;
        System.Type[] ComicButtons = { typeof(ComicSchoolButton), typeof(ComicOfficeButton), typeof(ComicHospitalButton), typeof(ComicRestaurantButton) };
        for (int s = 0; s < 4; s++)
        {
            GameObject Section = Child(Holder, "Section" + (s + 1), 12f * s, 0f);
            for (int i = 0; i < 10; i++)
            {
                GameObject Tile = Button(Section, "Tile" + (s * 10 + i + 1), -3.2f + 1.6f * (i % 5), i < 5 ? 1.2f : -0.6f, "level_selection_tile");
                LevelSelectTile Script = Tile.AddComponent<LevelSelectTile>();
                Script.LevelRepresenting = s * 10 + i + 1;
                Script.MainSprite = Tile.GetComponent<tk2dSprite>();
                Script.Number = Pic(Tile, "Number", 0f, 0f, GameGUI, "level_selection_numbers_" + (i + 1));
                Script.FirstPlunger = Pic(Tile, "Plunger1", -0.35f, -0.65f, GameGUI, "level_selection_plunger_30_30");
                Script.SecondPlunger = Pic(Tile, "Plunger2", 0f, -0.65f, GameGUI, "level_selection_plunger_30_30");
                Script.ThirdPlunger = Pic(Tile, "Plunger3", 0.35f, -0.65f, GameGUI, "level_selection_plunger_30_30");
            }
            MenuWire(Button(Section, "ComicButton", 0f, -2.5f, "level_selection_comic_160_60").AddComponent(ComicButtons[s]), "LevelSelect", Root);
        }
        LevelSelectBackButton Back = Button(Root, "BackButton", -4.4f, 3.2f, "level_selection_back").AddComponent<LevelSelectBackButton>();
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
        GameObject Root = GUITemplate("LevelSelector");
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
        GameObject Root = GUITemplate(Name);
        GameObject Janitor = Child(Root, "Janitor", -7.05f, -1.2f);
        tk2dSpriteAnimator.AddComponent(Janitor, CharacterAnimations, CharacterAnimations.GetClipIdByName("ComicJanitor_Talk")).Stop();
        GameObject Enemies = Child(Root, "Enemies", 9.35f, -0.5f);
        Pic(Enemies, "Germ", -0.6f, 0f, Characters, "germ_idle_01");
        Pic(Enemies, "Dirt", 0.6f, 0f, Characters, "dirt_idle_01");
        MenuWire(Root.AddComponent(Script), "ParentObject", Root, "Janitor", Janitor.GetComponent<tk2dSprite>(),
            "JanitorAnimator", Janitor.GetComponent<tk2dSpriteAnimator>(), "JanitorPosition", Janitor.transform,
            "SpeechBubble", Pic(Root, "SpeechBubble", -2f, 1f, GameGUI, "comic_speech_bubble_300_200"),
            "YellowText", Pic(Root, "Text", 8f, -2.44f, GameGUI, "comic_text_" + Stage + "_500_100").transform,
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
        Comic.Teacher = Pic(Root, "Teacher", 3.8f, 0.2f, GameGUI, "comic_teacher_100_200");
        string[] Children = { "ChildrenOne", "ChildrenTwo", "ChildrenThree", "ChildrenFour" };
        float[] X = { -3.9f, -1.91f, 0.105f, 2.075f }, Y = { -0.79f, -1.08f, -0.79f, -1.14f };
        for (int i = 0; i < 4; i++)
        {
            tk2dSprite Child = Pic(Root, Children[i], X[i], Y[i], Scenery, "Stage1Student" + (i + 1));
            MenuWire(Comic, Children[i], Child, Children[i] + "Position", Child.transform);
        }
        return Root;
    }

    /// <summary>
    /// The in-level GUI sprites, added to GameGUI.
    /// </summary>
    static readonly string[] LevelGUISprites = { "GamePlayOptions_button_70_70", "GamePlayHelp_button_70_70",
        "GamePlaySponsor_button_70_70", "GamePlayShop_button_70_70", "GamePlayScrubber_button_70_70",
        "GamePlaySpray_button_70_70", "GamePlayBack_button_70_70", "GamePlayScoreBar_300_50",
        "GamePlayHighScoreBar_300_40", "PowerHelper_banner_600_100", "PowerHelper_hand_100_100",
        "PowerHelper_click_100_100" };

    /// <summary>
    /// The level's world sprites, added to Scenery: the four stage backgrounds (bgType 1..4), the
    /// sling's pieces, the power-up graphics and the particles.
    /// </summary>
    static readonly string[] LevelScenerySprites = { "background_school_3300_2000", "background_office_3300_2000",
        "background_hospital_3300_2000", "background_restaurant_3300_2000", "slingshot_holder_50_50",
        "slingshot_rubber_piece_24_12", "scrubber_graphic_400_300", "spray_graphic_300_300",
        "trail_particle_20_20", "death_particle_30_30", "blitz_particle_80_80" };

    /// <summary>
    /// A template showing one sprite, on the GUI layer when Gui.
    /// </summary>
    GameObject SpriteTemplate(string Name, tk2dSpriteCollectionData From, string Sprite, bool Gui)
    {
        GameObject Made = Gui ? GUITemplate(Name) : Template(Name);
        Made.AddComponent<tk2dSprite>().SetSprite(From, Sprite);
        return Made;
    }

    /// <summary>
    /// A GUI template or child made tappable: a box of its sprite's size, tagged "UI_Item".
    /// </summary>
    static GameObject Tappable(GameObject Made)
    {
        Made.AddComponent<BoxCollider2D>();
        Made.tag = "UI_Item";
        return Made;
    }

    /// <summary>
    /// A tappable GUI button with its script T; CreateAllGUI places it.
    /// </summary>
    GameObject GUIButton<T>(string Name, string Sprite) where T : MonoBehaviour
    {
        GameObject Made = Tappable(SpriteTemplate(Name, GameGUI, Sprite, true));
        Made.AddComponent<T>();
        return Made;
    }

    /// <summary>
    /// The template of one of the level's pools.
    /// </summary>
    GameObject LevelTemplate(PoolTag Tag)
    {
        GameObject Made;
        switch (Tag)
        {
            case PoolTag.Holder: return SpriteTemplate("Holder", Scenery, "slingshot_holder_50_50", false);
            case PoolTag.RubberBandPiece: return SpriteTemplate("RubberBandPiece", Scenery, "slingshot_rubber_piece_24_12", false);
            case PoolTag.Particle: return SpriteTemplate("Particle", Scenery, "trail_particle_20_20", false);
            case PoolTag.ScrubberGraphic:
            case PoolTag.SprayAnimation:
                // Shown over the middle of the level's home view while the power works.
                Made = SpriteTemplate(Tag.ToString(), Scenery, Tag == PoolTag.ScrubberGraphic ? "scrubber_graphic_400_300" : "spray_graphic_300_300", false);
                Made.transform.position = new Vector3(0f, 3.2f, 0f);
                return Made;
            case PoolTag.DeathParticle:
                Made = SpriteTemplate("DeathParticle", Scenery, "death_particle_30_30", false);
                Made.AddComponent<TravelDeath>().Position = Made.transform;
                return Made;
            case PoolTag.Blitzparticle:
                Made = SpriteTemplate("Blitzparticle", Scenery, "blitz_particle_80_80", false);
                Made.AddComponent<BlitzParticle>().SpriteSelf = Made.GetComponent<tk2dSprite>();
                return Made;
            case PoolTag.ExplosionParticle:
                Made = SpriteTemplate("ExplosionParticle", GameGUI, "ClickParticles/0", false);
                DynamiteParticle Debris = Made.AddComponent<DynamiteParticle>();
                Debris.Sprite = Made.GetComponent<tk2dSprite>();
                Debris.TheTransform = Made.transform;
                return Made;
            case PoolTag.Explosion:
                // The push (3.5 - distance) x 4 falls to zero at the trigger's edge.
                Made = Template("Explosion");
                CircleCollider2D Blast = Made.AddComponent<CircleCollider2D>();
                Blast.isTrigger = true;
                Blast.radius = 3.5f;
                Made.AddComponent<DynamiteExplosion>();
                return Made;
            case PoolTag.OptionsButton: return GUIButton<OptionsButton>("OptionsButton", "GamePlayOptions_button_70_70");
            case PoolTag.HelpButton: return GUIButton<HelpButton>("HelpButton", "GamePlayHelp_button_70_70");
            case PoolTag.FENLERELButton: return GUIButton<FENLERELButton>("FENLERELButton", "GamePlaySponsor_button_70_70");
            case PoolTag.IAPButton: return GUIButton<IAPButton>("IAPButton", "GamePlayShop_button_70_70");
            case PoolTag.scrubberbutton: return GUIButton<ScrubberButton>("scrubberbutton", "GamePlayScrubber_button_70_70");
            case PoolTag.SoundButton:
                Made = GUIButton<SoundButton>("SoundButton", "GamePlaySound_button");
                Made.GetComponent<SoundButton>().ButtonSprite = Made.GetComponent<tk2dSprite>();
                return Made;
            case PoolTag.sprayButton:
                Made = GUIButton<SprayButton>("sprayButton", "GamePlaySpray_button_70_70");
                GameObject Count = Child(Made, "Number", 0.3f, -0.25f);
                Count.AddComponent<tk2dSprite>().SetSprite(GameGUI, "PowerUp_0");
                Made.AddComponent<SprayButtonNumberDisplay>().Number = Count.GetComponent<tk2dSprite>();
                return Made;
            case PoolTag.ScoreBar:
                Made = SpriteTemplate("ScoreBar", GameGUI, "GamePlayScoreBar_300_50", true);
                Made.AddComponent<ScoreBarLogic>().Mesh = Child(Made, "Text", 0f, 0f).AddComponent<tk2dTextMesh>();
                return Made;
            case PoolTag.HighScorebanner:
                Made = SpriteTemplate("HighScorebanner", GameGUI, "GamePlayHighScoreBar_300_40", true);
                Made.AddComponent<HiScoreBarLogic>().Mesh = Child(Made, "Text", 0f, 0f).AddComponent<tk2dTextMesh>();
                return Made;
            case PoolTag.ScrubberListener:
            case PoolTag.SprayListener:
                // Placed at (0, 3.46), so the back button stands where the options button was.
                Made = GUITemplate(Tag.ToString());
                GameObject Back = Button(Made, "BackButton", -4.75f, 0f, "GamePlayBack_button_70_70");
                if (Tag == PoolTag.ScrubberListener) { Made.AddComponent<ScrubberClickListener>().BackButton = Back; }
                else { Made.AddComponent<SprayClickListener>().BackButton = Back; }
                return Made;
            case PoolTag.PowerHelper:
            default:
                // The power helper: a tap mark, the hand that taps and the banner that explains.
                Made = GUITemplate("PowerHelper");
                PowerHelperScreen Helper = Made.AddComponent<PowerHelperScreen>();
                Helper.BackButton = Button(Made, "BackButton", -4.75f, 3.46f, "GamePlayBack_button_70_70");
                Helper.Banner = Child(Made, "Banner", 0f, 1.5f).AddComponent<tk2dSprite>();
                Helper.Banner.SetSprite(GameGUI, "PowerHelper_banner_600_100");
                Helper.FirstClick = Child(Made, "FirstClick", 0f, -0.5f).AddComponent<tk2dSprite>();
                Helper.FirstClick.SetSprite(GameGUI, "PowerHelper_click_100_100");
                Helper.HandGraphic = Child(Made, "HandGraphic", 0.4f, -0.9f).AddComponent<tk2dSprite>();
                Helper.HandGraphic.SetSprite(GameGUI, "PowerHelper_hand_100_100");
                return Made;
        }
    }

    /// <summary>
    /// Reads Resources/Levels.xml into LegacyData and makes a level template under Prefabs for each
    /// entry, in order: a LevelDataEntry set up with the entry's Index (zero-based, as LevelSelector
    /// and WinScript expect), the stage's background (1 school for levels 1-10, 2 office, 3 hospital,
    /// 4 restaurant), the target score, then its blocks, germs and janitors.
    /// </summary>
    List<GameObject> MakeLevels()
    {
        string Text = ((TextAsset)Resources.Load("Levels")).text;
        LegacyData Data = (LegacyData)new XmlSerializer(typeof(LegacyData)).Deserialize(new StringReader(Text));
        List<GameObject> Levels = new List<GameObject>();
        foreach (LegacyDataEntry Entry in Data.Entries)
        {
            // Under Prefabs before the component is added, so the template never runs.
            LevelDataEntry Level = Template("Level" + (Entry.Index + 1)).AddComponent<LevelDataEntry>();
            Level.Setup(Entry.Index);
            Level.BGType = Entry.Index / 10 + 1;
            Level.TargetScore = Entry.TargetScore;
            foreach (BlockEntry Block in Entry.Blocks)
            {
                Level.AddBlock(Block.X, Block.Y, Block.Rotation, Block.BlockType, Block.Width, Block.Height);
            }
            foreach (GermEntry Germ in Entry.Germs)
            {
                Level.AddGerm(Germ.X, Germ.Y, Germ.Rotation, Germ.GermType);
            }
            foreach (int Janitor in Entry.Janitors)
            {
                Level.AddJanitor(Janitor);
            }
            Levels.Add(Level.gameObject);
        }
        return Levels;
    }

    /// <summary>
    /// The screens' sprites, added to GameGUI.
    /// </summary>
    static readonly string[] ScreenGUISprites = { "Screen_board_800_600", "Screen_back_button_100_100",
        "WinScreen_newhighscore_300_80", "ScorePlunger1", "ScorePlunger_off", "WinParticle_20_20",
        "Screen_levelselect_button_100_100", "Screen_next_button_100_100", "Screen_replay_button_100_100",
        "Screen_facebook_button_100_100", "Screen_leaderboard_button_100_100", "Options_resume_button_300_80",
        "Options_restart_button_300_80", "Options_levelselect_button_300_80", "Options_leaderboard_button_300_80",
        "Help_hand_100_100", "Help_tap_100_100", "Help_particle_30_30", "Shop_spray_button_200_200",
        "Shop_scrubber_button_200_200" };

    /// <summary>
    /// A screen's template: a board on the GUI layer at the centre of the GUI camera.
    /// </summary>
    GameObject ScreenBoard(string Name)
    {
        GameObject Made = GUITemplate(Name);
        Made.AddComponent<tk2dSprite>().SetSprite(GameGUI, "Screen_board_800_600");
        return Made;
    }

    /// <summary>
    /// A child text that a script writes.
    /// </summary>
    tk2dTextMesh ScreenText(GameObject Parent, string Name, float X, float Y)
    {
        return Child(Parent, Name, X, Y).AddComponent<tk2dTextMesh>();
    }

    /// <summary>
    /// The template of one of the screens' pools.
    /// </summary>
    GameObject ScreenTemplate(PoolTag Tag)
    {
        GameObject Made;
        switch (Tag)
        {
            case PoolTag.WinScreen:
                // The particles burst at (0, 2) and (0.9, 2), where the second and third plungers stand.
                Made = ScreenBoard("WinScreen");
                WinScript Win = Made.AddComponent<WinScript>();
                Win.Owner = Made;
                Win.ScoreMesh = ScreenText(Made, "Score", 0f, 0.7f);
                Win.NewHighScoreGraphic = Pic(Made, "NewHighScore", 0f, 1.3f, GameGUI, "WinScreen_newhighscore_300_80");
                Pic(Made, "FirstPlunger", -0.9f, 2f, GameGUI, "ScorePlunger1");
                Win.SecondPlunger = Pic(Made, "SecondPlunger", 0f, 2f, GameGUI, "ScorePlunger_off");
                Win.ThirdPlunger = Pic(Made, "ThirdPlunger", 0.9f, 2f, GameGUI, "ScorePlunger_off");
                Win.LevelSelectButton = Button(Made, "LevelSelectButton", -1.5f, -1f, "Screen_levelselect_button_100_100");
                Win.ReplayLevelButton = Button(Made, "ReplayLevelButton", 0f, -1f, "Screen_replay_button_100_100");
                Win.NextLevelButton = Button(Made, "NextLevelButton", 1.5f, -1f, "Screen_next_button_100_100");
                Win.FacebookButton = Button(Made, "FacebookButton", -0.75f, -2.2f, "Screen_facebook_button_100_100");
                Win.LeaderboardsButton = Button(Made, "LeaderboardsButton", 0.75f, -2.2f, "Screen_leaderboard_button_100_100");
                // TipsHTTP picks one of the Tips collection's sprites.
                Win.TipsArea = Tappable(Pic(Made, "TipsArea", 3.2f, -2.2f, Tips, "tip_0").gameObject);
                Win.TipsArea.AddComponent<TipsHTTP>();
                return Made;
            case PoolTag.WinScreenParticle:
                Made = GUITemplate("WinScreenParticle");
                WinParticle Spark = Made.AddComponent<WinParticle>();
                Spark.Sprite = Made.AddComponent<tk2dSprite>();
                Spark.Sprite.SetSprite(GameGUI, "WinParticle_20_20");
                Spark.TheTransform = Made.transform;
                return Made;
            case PoolTag.LoseScreen:
                Made = ScreenBoard("LoseScreen");
                LoseScript Lose = Made.AddComponent<LoseScript>();
                Lose.Owner = Made;
                Lose.LevelSelectButton = Button(Made, "LevelSelectButton", -1.5f, -1f, "Screen_levelselect_button_100_100");
                Lose.ReplayLevelButton = Button(Made, "ReplayLevelButton", 1.5f, -1f, "Screen_replay_button_100_100");
                Lose.FacebookButton = Button(Made, "FacebookButton", 0f, -2.2f, "Screen_facebook_button_100_100");
                tk2dSprite Tip = Pic(Made, "Tip", 0f, 1f, Tips, "tip_0");
                Tip.gameObject.AddComponent<TipsChooseScript>().Sprite = Tip;
                return Made;
            case PoolTag.OptionsMenu:
                Made = ScreenBoard("OptionsMenu");
                tk2dSprite Banner = Pic(Made, "StageBanner", 0f, 2.3f, GameGUI, "pause_stage1title");
                Banner.gameObject.AddComponent<DisplayStageBanner>().Banner = Banner;
                tk2dSprite Number = Pic(Made, "StageNumber", 0f, 1.4f, GameGUI, "level_selection_numbers_1");
                Number.gameObject.AddComponent<DisplayStageNumber>().Number = Number;
                Button(Made, "ResumeGameButton", 0f, 0.4f, "Options_resume_button_300_80").AddComponent<ResumeGameButton>().OptionsMenu = Made;
                Button(Made, "RestartLevelButton", 0f, -0.6f, "Options_restart_button_300_80").AddComponent<RestartLevelButton>().TheOptionsMenu = Made;
                Button(Made, "GoTolevelselectButton", 0f, -1.6f, "Options_levelselect_button_300_80").AddComponent<GoTolevelselectButton>().OptionsMenu = Made;
                Button(Made, "ShowLeaderboardButton", 0f, -2.6f, "Options_leaderboard_button_300_80").AddComponent<ShowLeaderboardButton>().TheOptionsMenu = Made;
                return Made;
            case PoolTag.IAPMenu:
                Made = ScreenBoard("IAPMenu");
                IAPMenuLogic Shop = Made.AddComponent<IAPMenuLogic>();
                Shop.BackButton = Button(Made, "BackButton", -4.75f, 3.46f, "Screen_back_button_100_100");
                Shop.BuySprayButton = Button(Made, "BuySprayButton", -1.5f, 0.5f, "Shop_spray_button_200_200");
                Shop.BuyScrubberButton = Button(Made, "BuyScrubberButton", 1.5f, 0.5f, "Shop_scrubber_button_200_200");
                Shop.SprayCount = Pic(Made, "SprayCount", -1.5f, -1.1f, GameGUI, "PowerUp_0");
                Shop.ScrubberCount = Pic(Made, "ScrubberCount", 1.5f, -1.1f, GameGUI, "PowerUp_0");
                return Made;
            case PoolTag.LeaderBoards:
                Made = ScreenBoard("LeaderBoards");
                LeaderboardsScript Rows = Made.AddComponent<LeaderboardsScript>();
                Rows.BackButton = Button(Made, "BackButton", -4.75f, 3.46f, "Screen_back_button_100_100");
                for (int i = 0; i < 5; i++)
                {
                    Rows.Names.Add(ScreenText(Made, "Name" + i, -1.5f, 2f - i * 0.8f));
                    Rows.Scores.Add(ScreenText(Made, "Score" + i, 1.5f, 2f - i * 0.8f));
                }
                return Made;
            default:
                return HelpScreen(Tag);
        }
    }

    /// <summary>
    /// A help screen: the janitor of its colour (where its script starts it), the hand pulling it,
    /// three particles along its flight to (-0.23, 0.37) and, but for red, the tap mark and the
    /// special's pictures.
    /// </summary>
    GameObject HelpScreen(PoolTag Tag)
    {
        GameObject Made = ScreenBoard(Tag.ToString());
        GameObject Back = Button(Made, "BackButton", -4.75f, 3.46f, "Screen_back_button_100_100");
        string Colour = Tag.ToString().Substring(10).ToLower();
        tk2dSprite Janitor = Pic(Made, "Janitor", -2.45f, -0.15f, Characters, Colour + "_janitor_blink_01");
        tk2dSprite Hand = Pic(Made, "Hand", -2.33f, -1.05f, GameGUI, "Help_hand_100_100");
        tk2dSprite[] Dots = new tk2dSprite[3];
        for (int i = 0; i < 3; i++)
        {
            float T = 0.3f * (i + 1);
            Dots[i] = Pic(Made, "Particle" + i, -3.45f + 3.22f * T, -0.15f + 0.52f * T, GameGUI, "Help_particle_30_30");
        }
        if (Tag == PoolTag.HelpScreenRed)
        {
            RedJanHelp Red = Made.AddComponent<RedJanHelp>();
            Red.BackButton = Back;
            Red.ParticleOne = Dots[0]; Red.ParticleTwo = Dots[1]; Red.ParticleThree = Dots[2];
            Red.HandGraphic = Hand; Red.RedJanitorGraphic = Janitor;
            Red.HandPosition = Hand.transform; Red.RedJanPosition = Janitor.transform;
            return Made;
        }
        tk2dSprite Tap = Pic(Made, "Tap", 0.4f, 1f, GameGUI, "Help_tap_100_100");
        if (Tag == PoolTag.HelpScreenBlue)
        {
            BlueJanHelp Blue = Made.AddComponent<BlueJanHelp>();
            Blue.BackButton = Back;
            Blue.ParticleOne = Dots[0]; Blue.ParticleTwo = Dots[1]; Blue.ParticleThree = Dots[2];
            Blue.HandGraphic = Hand; Blue.BlueJanitorGraphic = Janitor; Blue.TapGraphic = Tap;
            Blue.HandPosition = Hand.transform; Blue.BlueJanPosition = Janitor.transform;
            // The split: two more blue janitors above and below the first.
            Blue.JanSplitOne = Pic(Made, "JanSplitOne", 0.3f, 0.9f, Characters, "blue_janitor_blink_01");
            Blue.JanSplitTwo = Pic(Made, "JanSplitTwo", 0.3f, -0.15f, Characters, "blue_janitor_blink_01");
        }
        else if (Tag == PoolTag.HelpScreenGreen)
        {
            GreenJanHelp Green = Made.AddComponent<GreenJanHelp>();
            Green.BackButton = Back;
            Green.ParticleOne = Dots[0]; Green.ParticleTwo = Dots[1]; Green.ParticleThree = Dots[2];
            // Three more on its way back down to (-1.36, -0.55).
            Green.ParticleFour = Pic(Made, "Particle3", -0.4f, 0.09f, GameGUI, "Help_particle_30_30");
            Green.ParticleFive = Pic(Made, "Particle4", -0.81f, -0.18f, GameGUI, "Help_particle_30_30");
            Green.ParticleSix = Pic(Made, "Particle5", -1.22f, -0.46f, GameGUI, "Help_particle_30_30");
            Green.HandGraphic = Hand; Green.GreenJanitorGraphic = Janitor; Green.TapGraphic = Tap;
            Green.HandPosition = Hand.transform; Green.GreenJanitorPosition = Janitor.transform;
        }
        else
        {
            YellowJanHelp Yellow = Made.AddComponent<YellowJanHelp>();
            Yellow.BackButton = Back;
            Yellow.ParticleOne = Dots[0]; Yellow.ParticleTwo = Dots[1]; Yellow.ParticleThree = Dots[2];
            Yellow.HandGraphic = Hand; Yellow.YellowJanitorGraphic = Janitor; Yellow.TapGraphic = Tap;
            Yellow.HandPosition = Hand.transform; Yellow.YellowJanitorPosition = Janitor.transform;
            // The blitz: two shadows trailing behind the janitor.
            Yellow.ShadowImageOne = Pic(Made, "ShadowImageOne", -0.73f, 0.29f, Characters, "yellow_janitor_blink_01");
            Yellow.ShadowImageTwo = Pic(Made, "ShadowImageTwo", -1.23f, 0.21f, Characters, "yellow_janitor_blink_01");
        }
        return Made;
    }
}
