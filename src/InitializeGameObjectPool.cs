using Entitas;
using ProjectStar;
using UnityEngine;

/// <summary>
/// Builds the GameObject pools that the GameObjectPoolConfig assets list, once per run: the
/// splash screen may do it early, otherwise this system does it at start.
/// </summary>
public class InitializeGameObjectPool : IInitializeSystem
{
    /// <summary>
    /// Cells each inventory grid spawns ahead of use, as many as a grid shows at least.
    /// </summary>
    public static int UIInventoryGridCellsPrewarmCount = 25;

    public static bool HasPoolBeenInitialized { get; private set; }

    public InitializeGameObjectPool(Contexts contexts)
    {
        // The pools mark what they hand out in this table, so it exists before anything spawns.
        contexts.game.ReplacePoolStatusTable(new System.Collections.Generic.Dictionary<GameObject, bool>());
    }

    public void Initialize()
    {
        InitializePool();
    }

    public static void InitializePool()
    {
        if (HasPoolBeenInitialized)
        {
            return;
        }

        HasPoolBeenInitialized = true;
        foreach (var config in Resources.LoadAll<GameObjectPoolConfig>("GameObjectPool"))
        {
            GameObjectPool.CreatePool(config.assetReference.RuntimeKey.ToString(), config.prewarm);
        }
    }
}
