using Entitas;
using Entitas.CodeGeneration.Attributes;

//what is this class: this is a singleton component that makes it such that the regular camera interpolation terms are not relevant. It's mostly useful for cutscenes.
[View,Unique]
public class OverrideCameraEffectComponent:IComponent
{
}
