using UnityEngine;

/// <summary>
/// The templates of the screens a level opens: the win screen and its particle, the lose screen,
/// the options menu, the four help screens, the shop and the leaderboard. Each screen is a board
/// at the centre of the GUI camera with its parts as children.
/// </summary>
public partial class StartAJGame
{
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
        GameObject Made = Template(Name);
        Made.layer = LayerMask.NameToLayer("GUI");
        Made.AddComponent<tk2dSprite>().SetSprite(GameGUI, "Screen_board_800_600");
        return Made;
    }

    /// <summary>
    /// A child showing one sprite.
    /// </summary>
    tk2dSprite ScreenPic(GameObject Parent, string Name, float X, float Y, tk2dSpriteCollectionData From, string Sprite)
    {
        tk2dSprite Made = Child(Parent, Name, X, Y).AddComponent<tk2dSprite>();
        Made.SetSprite(From, Sprite);
        return Made;
    }

    /// <summary>
    /// A tappable child: a GameGUI sprite with a box of its size, tagged "UI_Item".
    /// </summary>
    GameObject ScreenButton(GameObject Parent, string Name, float X, float Y, string Sprite)
    {
        GameObject Made = ScreenPic(Parent, Name, X, Y, GameGUI, Sprite).gameObject;
        Made.AddComponent<BoxCollider2D>();
        Made.tag = "UI_Item";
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
                Win.NewHighScoreGraphic = ScreenPic(Made, "NewHighScore", 0f, 1.3f, GameGUI, "WinScreen_newhighscore_300_80");
                ScreenPic(Made, "FirstPlunger", -0.9f, 2f, GameGUI, "ScorePlunger1");
                Win.SecondPlunger = ScreenPic(Made, "SecondPlunger", 0f, 2f, GameGUI, "ScorePlunger_off");
                Win.ThirdPlunger = ScreenPic(Made, "ThirdPlunger", 0.9f, 2f, GameGUI, "ScorePlunger_off");
                Win.LevelSelectButton = ScreenButton(Made, "LevelSelectButton", -1.5f, -1f, "Screen_levelselect_button_100_100");
                Win.ReplayLevelButton = ScreenButton(Made, "ReplayLevelButton", 0f, -1f, "Screen_replay_button_100_100");
                Win.NextLevelButton = ScreenButton(Made, "NextLevelButton", 1.5f, -1f, "Screen_next_button_100_100");
                Win.FacebookButton = ScreenButton(Made, "FacebookButton", -0.75f, -2.2f, "Screen_facebook_button_100_100");
                Win.LeaderboardsButton = ScreenButton(Made, "LeaderboardsButton", 0.75f, -2.2f, "Screen_leaderboard_button_100_100");
                // TipsHTTP picks one of the Tips collection's sprites.
                Win.TipsArea = ScreenPic(Made, "TipsArea", 3.2f, -2.2f, Tips, "tip_0").gameObject;
                Win.TipsArea.AddComponent<BoxCollider2D>();
                Win.TipsArea.tag = "UI_Item";
                Win.TipsArea.AddComponent<TipsHTTP>();
                return Made;
            case PoolTag.WinScreenParticle:
                Made = Template("WinScreenParticle");
                Made.layer = LayerMask.NameToLayer("GUI");
                WinParticle Spark = Made.AddComponent<WinParticle>();
                Spark.Sprite = Made.AddComponent<tk2dSprite>();
                Spark.Sprite.SetSprite(GameGUI, "WinParticle_20_20");
                Spark.TheTransform = Made.transform;
                return Made;
            case PoolTag.LoseScreen:
                Made = ScreenBoard("LoseScreen");
                LoseScript Lose = Made.AddComponent<LoseScript>();
                Lose.Owner = Made;
                Lose.LevelSelectButton = ScreenButton(Made, "LevelSelectButton", -1.5f, -1f, "Screen_levelselect_button_100_100");
                Lose.ReplayLevelButton = ScreenButton(Made, "ReplayLevelButton", 1.5f, -1f, "Screen_replay_button_100_100");
                Lose.FacebookButton = ScreenButton(Made, "FacebookButton", 0f, -2.2f, "Screen_facebook_button_100_100");
                tk2dSprite Tip = ScreenPic(Made, "Tip", 0f, 1f, Tips, "tip_0");
                Tip.gameObject.AddComponent<TipsChooseScript>().Sprite = Tip;
                return Made;
            case PoolTag.OptionsMenu:
                Made = ScreenBoard("OptionsMenu");
                tk2dSprite Banner = ScreenPic(Made, "StageBanner", 0f, 2.3f, GameGUI, "pause_stage1title");
                Banner.gameObject.AddComponent<DisplayStageBanner>().Banner = Banner;
                tk2dSprite Number = ScreenPic(Made, "StageNumber", 0f, 1.4f, GameGUI, "level_selection_numbers_1");
                Number.gameObject.AddComponent<DisplayStageNumber>().Number = Number;
                ScreenButton(Made, "ResumeGameButton", 0f, 0.4f, "Options_resume_button_300_80").AddComponent<ResumeGameButton>().OptionsMenu = Made;
                ScreenButton(Made, "RestartLevelButton", 0f, -0.6f, "Options_restart_button_300_80").AddComponent<RestartLevelButton>().TheOptionsMenu = Made;
                ScreenButton(Made, "GoTolevelselectButton", 0f, -1.6f, "Options_levelselect_button_300_80").AddComponent<GoTolevelselectButton>().OptionsMenu = Made;
                ScreenButton(Made, "ShowLeaderboardButton", 0f, -2.6f, "Options_leaderboard_button_300_80").AddComponent<ShowLeaderboardButton>().TheOptionsMenu = Made;
                return Made;
            case PoolTag.IAPMenu:
                Made = ScreenBoard("IAPMenu");
                IAPMenuLogic Shop = Made.AddComponent<IAPMenuLogic>();
                Shop.BackButton = ScreenButton(Made, "BackButton", -4.75f, 3.46f, "Screen_back_button_100_100");
                Shop.BuySprayButton = ScreenButton(Made, "BuySprayButton", -1.5f, 0.5f, "Shop_spray_button_200_200");
                Shop.BuyScrubberButton = ScreenButton(Made, "BuyScrubberButton", 1.5f, 0.5f, "Shop_scrubber_button_200_200");
                Shop.SprayCount = ScreenPic(Made, "SprayCount", -1.5f, -1.1f, GameGUI, "PowerUp_0");
                Shop.ScrubberCount = ScreenPic(Made, "ScrubberCount", 1.5f, -1.1f, GameGUI, "PowerUp_0");
                return Made;
            case PoolTag.LeaderBoards:
                Made = ScreenBoard("LeaderBoards");
                LeaderboardsScript Rows = Made.AddComponent<LeaderboardsScript>();
                Rows.BackButton = ScreenButton(Made, "BackButton", -4.75f, 3.46f, "Screen_back_button_100_100");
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
        GameObject Back = ScreenButton(Made, "BackButton", -4.75f, 3.46f, "Screen_back_button_100_100");
        string Colour = Tag.ToString().Substring(10).ToLower();
        tk2dSprite Janitor = ScreenPic(Made, "Janitor", -2.45f, -0.15f, Characters, Colour + "_janitor_blink_01");
        tk2dSprite Hand = ScreenPic(Made, "Hand", -2.33f, -1.05f, GameGUI, "Help_hand_100_100");
        tk2dSprite[] Dots = new tk2dSprite[3];
        for (int i = 0; i < 3; i++)
        {
            float T = 0.3f * (i + 1);
            Dots[i] = ScreenPic(Made, "Particle" + i, -3.45f + 3.22f * T, -0.15f + 0.52f * T, GameGUI, "Help_particle_30_30");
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
        tk2dSprite Tap = ScreenPic(Made, "Tap", 0.4f, 1f, GameGUI, "Help_tap_100_100");
        if (Tag == PoolTag.HelpScreenBlue)
        {
            BlueJanHelp Blue = Made.AddComponent<BlueJanHelp>();
            Blue.BackButton = Back;
            Blue.ParticleOne = Dots[0]; Blue.ParticleTwo = Dots[1]; Blue.ParticleThree = Dots[2];
            Blue.HandGraphic = Hand; Blue.BlueJanitorGraphic = Janitor; Blue.TapGraphic = Tap;
            Blue.HandPosition = Hand.transform; Blue.BlueJanPosition = Janitor.transform;
            // The split: two more blue janitors above and below the first.
            Blue.JanSplitOne = ScreenPic(Made, "JanSplitOne", 0.3f, 0.9f, Characters, "blue_janitor_blink_01");
            Blue.JanSplitTwo = ScreenPic(Made, "JanSplitTwo", 0.3f, -0.15f, Characters, "blue_janitor_blink_01");
        }
        else if (Tag == PoolTag.HelpScreenGreen)
        {
            GreenJanHelp Green = Made.AddComponent<GreenJanHelp>();
            Green.BackButton = Back;
            Green.ParticleOne = Dots[0]; Green.ParticleTwo = Dots[1]; Green.ParticleThree = Dots[2];
            // Three more on its way back down to (-1.36, -0.55).
            Green.ParticleFour = ScreenPic(Made, "Particle3", -0.4f, 0.09f, GameGUI, "Help_particle_30_30");
            Green.ParticleFive = ScreenPic(Made, "Particle4", -0.81f, -0.18f, GameGUI, "Help_particle_30_30");
            Green.ParticleSix = ScreenPic(Made, "Particle5", -1.22f, -0.46f, GameGUI, "Help_particle_30_30");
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
            Yellow.ShadowImageOne = ScreenPic(Made, "ShadowImageOne", -0.73f, 0.29f, Characters, "yellow_janitor_blink_01");
            Yellow.ShadowImageTwo = ScreenPic(Made, "ShadowImageTwo", -1.23f, 0.21f, Characters, "yellow_janitor_blink_01");
        }
        return Made;
    }
}
