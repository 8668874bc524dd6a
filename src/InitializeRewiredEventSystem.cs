/*
 * At startup, loads the "Rewired Event System" prefab from Resources, instantiates it and keeps
 * the instance alive across scene loads.
 */
using Entitas;
using UnityEngine;

public class InitializeRewiredEventSystem : IInitializeSystem
{
    public InitializeRewiredEventSystem(Contexts contexts)
    {
    }

    public void Initialize()
    {
        Object.DontDestroyOnLoad(Object.Instantiate(Resources.Load("Rewired Event System")));
    }
}
