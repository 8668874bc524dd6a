/*
 * Stores a player ID as a plain int, without an index.
 */
using Entitas;

[Game]
public class PlayerIdReferenceComponent : IComponent {
    public int value;
}
