using UnityEngine;

/// <summary>
/// One tag per RuePool pool. RuePool uses the value directly as the index into RuePool.Pools, so
/// the pools are filled in this order: menus and screens, the in-level buttons and bars, the
/// in-level overlays, the level's own pieces, then the particles.
/// </summary>
public enum PoolTag
{
    LevelSelector,
    LevelSelectScreen,
    ComicSchool,
    ComicOffice,
    ComicHospital,
    ComicRestaurant,

    OptionsButton,
    SoundButton,
    HelpButton,
    FENLERELButton,
    IAPButton,
    scrubberbutton,
    sprayButton,
    ScoreBar,
    HighScorebanner,

    OptionsMenu,
    IAPMenu,
    PowerHelper,
    ScrubberListener,
    SprayListener,
    HelpScreenRed,
    HelpScreenBlue,
    HelpScreenGreen,
    HelpScreenYellow,
    WinScreen,
    LoseScreen,
    LeaderBoards,

    Holder,
    RubberBandPiece,
    ScrubberGraphic,
    SprayAnimation,

    Particle,
    DeathParticle,
    Blitzparticle,
    Explosion,
    ExplosionParticle,
    WinScreenParticle
}
