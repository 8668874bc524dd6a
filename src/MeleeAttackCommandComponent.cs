/*
 * Carries a UnitMainAttackConfig as a melee attack command on a Game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[Game]
public class MeleeAttackCommandComponent : IComponent {
    public UnitMainAttackConfig config;
}
