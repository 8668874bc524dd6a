/*
 * After an attack, flags the hit rumble as overridden and stores the configured vibration data on
 * the attack info.
 */
using UnityEngine;

public class OverrideVibrationEffect : EffectConfigBase, IPostAttackEffect
{
    public DevicePlatform platform;
    public ProjectStar.Haptics.ControllerType controllerType;
    public ProjectStar.Haptics.VibrationData rumble;

    /// <summary>
    /// True when controllerType includes any of the DualSense, Dualshock4, Xbox360 or XboxOne
    /// flags, for example DualSense on its own.
    /// </summary>
    bool showPlatforms => controllerType.HasFlag(ProjectStar.Haptics.ControllerType.DualSense) ||
        controllerType.HasFlag(ProjectStar.Haptics.ControllerType.Dualshock4) ||
        controllerType.HasFlag(ProjectStar.Haptics.ControllerType.Xbox360) ||
        controllerType.HasFlag(ProjectStar.Haptics.ControllerType.XboxOne);

    // MARK: Public functions
    public void ProcessPostAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        attack.attackInfo.overrideHitRumble = true;
        attack.attackInfo.newRumble = rumble;
    }
}
