/*
 * Base reactive system bound to the game context; subclasses supply the trigger, filter and
 * execute.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

public abstract class SpawnGameObject : ReactiveSystem<GameEntity>
{
    public SpawnGameObject(Contexts contexts) : base (contexts.game)
    {

    }
}
