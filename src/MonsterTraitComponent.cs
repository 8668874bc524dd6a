using Entitas;

[Game]
public class MonsterTraitComponent : IComponent
{
    public MonsterTraitsTypes traits;
}
