/*
 * Game component holding a lifetime, processing stage, Rewired input event data and animation
 * flag.
 */
using Rewired;
using Entitas;

[Game]
public class SwapWeaponCommandComponent : IComponent
{
    public float lifetime;
    public int processingStage;
    public InputActionEventData inputActionEventData;
    public bool playAnimation;
}
