using Entitas;
using ProjectStar;
using ProjectStar.Localization;

/// <summary>
/// Resets the static caches of the helpers at start, so a new run does not see the last one's.
/// </summary>
public class InitializeStaticFields : IInitializeSystem
{
    public InitializeStaticFields(Contexts contexts)
    {
    }

    public void Initialize()
    {
        LocalizationTools.InitStaticFields();
        PhysicsUtility.InitStaticFields();
        AbilityParameterUtility.InitStaticFields();
        AudioHelper.InitStaticFields();
        RichTextSpriteHelper.InitStaticFields();
        CombatHelper.InitStaticFields();
        AdvancedStats.InitStaticFields();
        AttackStat.InitStaticFields();
        SceneZoneHelper.InitStaticFields();
        SceneZoneVisualHandler.InitStaticFields();
        MonsterAttackHelper.InitStaticFields();
        CameraHelper.InitStaticFields();
    }
}
