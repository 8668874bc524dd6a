/*
 * Once at startup, creates a BehaviorManager object that persists across scene loads and switches
 * it to manual updates, so behaviour trees advance only when code ticks them.
 */
using Entitas;
using BehaviorDesigner.Runtime;
using UnityEngine;


public class InitializeBehaviourTreeSystems : IInitializeSystem
{
    public InitializeBehaviourTreeSystems(Contexts contexts) 
    {
    }

    public void Initialize()
    {
        var go = new GameObject("BehaviourManager");
        go.AddComponent<BehaviorManager>();
        Object.DontDestroyOnLoad(go);
        BehaviorManager.instance.UpdateInterval = UpdateIntervalType.Manual;
        
    }
}
