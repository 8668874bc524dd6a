/*
 * Fieldless Game flag component with an empty body; presence is the data.
 */
using Entitas;

[Game]
public class DestructibleComponent : IComponent
{
    
}
