/*
 * Sets the gUI context's UICommandOwner flag once at startup, and the constructor takes contexts
 * but stores nothing.
 */
using Entitas;
using Rewired;
using UnityEngine;

public class InitializeUICommandSystem : IInitializeSystem
{
    public InitializeUICommandSystem(Contexts contexts) { }

    public void Initialize()
    {
        Contexts.sharedInstance.gUI.isUICommandOwner = true;
    }
}
