using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start class the host creates, as the scene would hold it. Awake builds what Unity's scene
/// and project settings would hold: the cameras, touch input, the global objects, the layer
/// collisions, the placeholder art, a template under the inactive "Prefabs" object for every
/// PoolTag and the RuePool filled with them, then shows the first screen. Partial, so the screen
/// builders live in their own files.
/// </summary>
public partial class StartAJGame : MonoBehaviour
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

        // Germs take sprite 0 before their animator sets their own.
        string[] Clips = { "Germ_Idle", "Dirt_Idle", "KingGerm_Idle", "KingDirt_Idle", "RedJanitor_Idle",
            "BlueJanitor_Idle", "YellowJanitor_Idle", "GreenJanitor_Idle", "PinkJanitor_Idle" };
        string[] Frames = { "germ_idle_01", "dirt_idle_01", "king_germ_idle_01", "king_dirt_idle_01", "red_janitor_blink_01",
            "blue_janitor_blink_01", "yellow_janitor_blink_01", "green_janitor_blink_01", "pink_janitor_blink_01" };
        List<string> CharacterNames = new List<string>(Frames);
        CharacterNames.AddRange(MenuCharacterSprites);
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
            tk2dSpriteAnimationFrame Frame = new tk2dSpriteAnimationFrame();
            Frame.spriteCollection = Characters;
            Frame.spriteId = Characters.GetSpriteIdByName(Frames[i]);
            tk2dSpriteAnimationClip Clip = new tk2dSpriteAnimationClip();
            Clip.name = Clips[i];
            Clip.frames = new[] { Frame };
            Clip.fps = 1f;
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
    /// The template of a pool: the screen builders add their cases; any other tag gets an empty
    /// object named after it.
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
            case PoolTag.OptionsMenu: case PoolTag.IAPMenu: case PoolTag.HelpScreenRed: case PoolTag.HelpScreenBlue:
            case PoolTag.HelpScreenGreen: case PoolTag.HelpScreenYellow: case PoolTag.WinScreen: case PoolTag.LoseScreen:
            case PoolTag.LeaderBoards: case PoolTag.WinScreenParticle: return ScreenTemplate(Tag);
            default: return Template(Tag.ToString());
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
}
