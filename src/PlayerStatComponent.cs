/*
 * Game-context component holding a player's level and trinket slot count.
 */
using Entitas;

[Game]
public struct PlayerStatComponent : IComponent
{
	public int level;
	public int trinketSlots;
}
