/*
 * Game component referencing a SaveStoneBehaviour through its value field.
 */
using Entitas;

[Game]
public class SaveStoneComponent : IComponent
{
    public SaveStoneBehaviour value;
}
