/*
 * Game component referencing a StarGuideBehaviour in its value field.
 */
using Entitas;

[Game]
public class StarGuideComponent : IComponent
{
    public StarGuideBehaviour value;
}
