/*
 * Component in Game and Combat contexts holding an AoeInfo value.
 */
using Entitas;

[Game]
[Combat]
public class AoeInfoComponent : IComponent
{
    public AoeInfo value;
}
