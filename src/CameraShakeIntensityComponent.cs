/*
 * A single shake intensity float, unique across the view context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[View, Unique]
public class CameraShakeIntensityComponent : IComponent
{
    public float value;
}
