using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro.Entitas;

/// <summary>
/// One scene-wide shake intensity value.
/// </summary>
[View, Unique]
public class CameraShakeIntensityComponent : IComponent
{
    public float value;
}
