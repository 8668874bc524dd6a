/*
 * Links a Game entity to a RendererTinterBase reference.
 */
using Entitas;

[Game]
public class RendererTinterComponent : IComponent {
    public RendererTinterBase value;
}
