/*
 * Holds a CombatLog; the component is registered in the Combat, Game and GUI contexts.
 */
using Entitas;

[Combat, Game, GUI]
public class CombatLogComponent : IComponent
{
    public CombatLog value;
}
