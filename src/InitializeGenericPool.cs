using Entitas;

/// <summary>
/// Fills the generic pools of the objects combat takes for every hit, so the first fights do not
/// allocate them.
/// </summary>
public class InitializeGenericPool : IInitializeSystem
{
    const int Prewarm = 16;

    public InitializeGenericPool(Contexts contexts)
    {
    }

    public void Initialize()
    {
        var handler = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance;
        handler.CreatePool<AttackEventInfo>(Prewarm);
        handler.CreatePool<DamageMultiplier>(Prewarm);
        handler.CreatePool<TintData>(Prewarm);
    }
}
