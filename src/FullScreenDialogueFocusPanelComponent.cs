/*
 * Holds the FullScreenDialogueFocusPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class FullScreenDialogueFocusPanelComponent : IComponent
{
    public FullScreenDialogueFocusPanel value;
}
