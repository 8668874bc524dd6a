/*
 * Holds a list of Game entities; the list is null until assigned.
 */
using Entitas;
using System.Collections.Generic;

public class OverlapListComponent : IComponent {
    public List<GameEntity> list;
}
