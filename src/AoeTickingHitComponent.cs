/*
 * Fieldless flag component shared by Game and Combat contexts, holding no data.
 */
using Entitas;

[Game]
[Combat]
public class AoeTickingHitComponent : IComponent
{
}
