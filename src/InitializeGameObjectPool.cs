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
        // The pools mark in it which of their objects are taken.
        Contexts.sharedInstance.game.SetPoolStatusTable(new System.Collections.Generic.Dictionary<GameObject, bool>());
        foreach (var config in Resources.LoadAll<GameObjectPoolConfig>("GameObjectPool"))
        {
            GameObjectPool.CreatePool(config.assetReference.RuntimeKey.ToString(), config.prewarm);
        }
    }
}
