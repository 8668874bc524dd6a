/*
 * Unique float value; listeners on its entity are notified when it is set.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
[Event(EventTarget.Self)]
public class UIButtonHeldConfirmedNormalizedSampleComponent : IComponent
{
    public float value;
}
