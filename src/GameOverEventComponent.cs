/*
 * Unique Game component holding one float named elapsed; at most one entity carries it.
 */
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class GameOverEventComponent : Entitas.IComponent {
    public float elapsed;
}
