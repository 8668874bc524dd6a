/*
 * Holds a list of player entities; the list is null until assigned.
 */
using Entitas;
using System.Collections.Generic;

[Game]
public class PlayerReferenceComponent : IComponent {

    public List<GameEntity> players;
}
