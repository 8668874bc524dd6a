/// <summary>
/// Named vibration presets; ControllerFeedbackConfig stores each preset under the member name.
/// </summary>
public enum VibrationPresetReferences
{
    None,
    Custom,
    CatnapHeal,
    FootstepLand,
    FootstepWater,
    FootstepWaterWalking,
    LevelUp,
    Light,
    Medium,
    MonsterDetection,
    NoAmmo,
    NoMana,
    ReviveTick,
    ShipBoost,
    ShipCollision,
    ShipSail,
    Strong,
    TitleToGame,
}
