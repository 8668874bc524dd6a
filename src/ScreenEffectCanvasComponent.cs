/*
 * A unique, data-free flag component in the GUI context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI,Unique]
public class ScreenEffectCanvasComponent : IComponent
{

}
