using Entitas;
using Gardaro;

/// <summary>
/// Makes sure the scene-wide managers that systems read without checking exist before the first
/// update: each is the one placed in the scene, or one created now.
/// </summary>
public class InitializeSingletonInstances : IInitializeSystem
{
    public InitializeSingletonInstances(Contexts contexts)
    {
    }

    public void Initialize()
    {
        var controllers = SingletonMonoBehaviour<ControllerManager>.Instance;
        var achievements = SingletonMonoBehaviour<AchievementManager>.Instance;
    }
}
