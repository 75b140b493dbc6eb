using UnityEngine;

/// <summary>
/// The templates of the pools a level uses: the sling's pieces, the power-up graphics, the
/// particles, the dynamite's blast, the buttons and bars CreateAllGUI places, the two power
/// listeners and the power helper.
/// </summary>
public partial class StartAJGame
{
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
        GameObject Made = Template(Name);
        if (Gui) { Made.layer = LayerMask.NameToLayer("GUI"); }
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
    /// The back button of a power screen, at the top left where the options button stands.
    /// </summary>
    GameObject PowerBack(GameObject Screen, float Y)
    {
        GameObject Back = Child(Screen, "BackButton", -4.75f, Y);
        Back.AddComponent<tk2dSprite>().SetSprite(GameGUI, "GamePlayBack_button_70_70");
        return Tappable(Back);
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
                Made = Template(Tag.ToString());
                Made.layer = LayerMask.NameToLayer("GUI");
                GameObject Back = PowerBack(Made, 0f);
                if (Tag == PoolTag.ScrubberListener) { Made.AddComponent<ScrubberClickListener>().BackButton = Back; }
                else { Made.AddComponent<SprayClickListener>().BackButton = Back; }
                return Made;
            case PoolTag.PowerHelper:
            default:
                // The power helper: a tap mark, the hand that taps and the banner that explains.
                Made = Template("PowerHelper");
                Made.layer = LayerMask.NameToLayer("GUI");
                PowerHelperScreen Helper = Made.AddComponent<PowerHelperScreen>();
                Helper.BackButton = PowerBack(Made, 3.46f);
                Helper.Banner = Child(Made, "Banner", 0f, 1.5f).AddComponent<tk2dSprite>();
                Helper.Banner.SetSprite(GameGUI, "PowerHelper_banner_600_100");
                Helper.FirstClick = Child(Made, "FirstClick", 0f, -0.5f).AddComponent<tk2dSprite>();
                Helper.FirstClick.SetSprite(GameGUI, "PowerHelper_click_100_100");
                Helper.HandGraphic = Child(Made, "HandGraphic", 0.4f, -0.9f).AddComponent<tk2dSprite>();
                Helper.HandGraphic.SetSprite(GameGUI, "PowerHelper_hand_100_100");
                return Made;
        }
    }
}
