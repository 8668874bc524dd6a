/*
 * Entitas unique GUI component that holds the one preorder call-to-action screen controller.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class CallToActionPreorderPanelComponent : IComponent {
    public UICallToActionScreenController value;
}
