using Entitas;
using UnityEngine;

/// <summary>
/// Creates the follower spirit from the spirit config's prefab; it links its own entity and stays
/// across scene changes.
/// </summary>
public class InitPlayerSpirit : IInitializeSystem
{
    public InitPlayerSpirit(Contexts contexts)
    {
    }

    public void Initialize()
    {
        var prefab = AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.spiritPrefab;
        Object.DontDestroyOnLoad(Object.Instantiate(prefab));
    }
}
