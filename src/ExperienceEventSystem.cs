/*
 * Delivers the Experience value of a gameState entity to that entity's own listeners each time an
 * Experience component is added to it. Collection happens on addition, and notification happens
 * later in Execute, after Filter has rechecked the entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class ExperienceEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IExperienceListener> _listenerBuffer;

    public ExperienceEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IExperienceListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Experience.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // The listener component is required as well as Experience. Entities that have Experience
        // but no ExperienceListener are collected but never notified.
        return entity.hasExperience && entity.hasExperienceListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
                var component = e.experience;
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(e.experienceListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnExperience(e, component.value);
                }
        }
    }
}
