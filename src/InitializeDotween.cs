using DG.Tweening;
using Entitas;

/// <summary>
/// Initializes DOTween once at start, before any system or behaviour starts a tween.
/// </summary>
public class InitializeDotween : IInitializeSystem
{
    public InitializeDotween(Contexts contexts)
    {
    }

    public void Initialize()
    {
        DOTween.Init();
    }
}
