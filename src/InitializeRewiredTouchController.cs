/*
 * At startup, instantiates the "Rewired Touch Control Canvas" prefab from Resources and keeps it
 * alive across scene loads.
 */
using Entitas;
using UnityEngine;

public class InitializeRewiredTouchController : IInitializeSystem
{
    public InitializeRewiredTouchController(Contexts contexts)
    {
    }

    public void Initialize()
    {
        Object.DontDestroyOnLoad(Object.Instantiate(Resources.Load("Rewired Touch Control Canvas")));
    }
}
