/*
 * Four fieldless Game flag components, each a separate trait marker.
 */
using Entitas;

[Game]
public class FlyingTrait : IComponent
{
}

[Game]
public class BossTrait : IComponent
{
}

[Game]
public class WaterTrait : IComponent
{
}

[Game]
public class XAxisOnly : IComponent
{
}
