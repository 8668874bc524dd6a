/*
 * Component types for interactable objects in the Game context: a behaviour link with an enabled
 * switch, a shop variant, a status record, and event components. The events carry entity
 * references together with either the previous and current accept/deny states or the
 * BaseInteractionCondition that failed. The status component holds a triggered flag, an
 * accept/deny state, a success flag and a set of triggered target entities.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using ProjectStar;

[Game]
public class InteractableComponent : IComponent{
    public bool enabledState;
    public InteractableBehaviour value;
}

[Game]
public class ShopInteractableComponent : IComponent {
    public ShopInteractableBehaviour value;
}

[Game]
public class InteractableStatusComponent : IComponent {
    public bool triggered;
    
    /// <summary>
    /// Initialised to null, so code must allocate a set before adding entities or reading its
    /// count.
    /// </summary>
    public System.Collections.Generic.HashSet<GameEntity> triggeredTargetEntities = null;
    
    public InteractableAcceptDenyState state;

    public bool successfulInteraction = false;
}

[Game]
public sealed class InteractableStatusUpdatedEventComponent : IComponent {
    public GameEntity interactableOwnerEntity;
    /// <summary>
    /// Carrying both the previous and the current state lets a listener see the whole transition
    /// from one event.
    /// </summary>
    public InteractableAcceptDenyState prevState;
    public InteractableAcceptDenyState currState;
}

[Game]
public class InteractableFailValidateEventComponent : IComponent {
    public GameEntity interactableEntity;
    /// <summary>
    /// Records which condition failed during validation, separate from the interactable-failure
    /// event below.
    /// </summary>
    public BaseInteractionCondition failedCondition;
}

[Game]
public class InteractableFailInteractableEventComponent : IComponent {
    public GameEntity interactableEntity;
    public BaseInteractionCondition failedCondition;
}

[Game]
public class InteractableTriggeredTargetEntitiesUpdatedEventComponent : IComponent {
    public GameEntity interactableEntity;
    public GameEntity interactorEntity;
}
