/*
 * A switch interactable that, on interaction, advances the InteractableStateController on its own
 * GameObject and reports the listed controllers as its listeners. ReadyForInteractivityReset
 * returns false while any listed controller is busy, for example during a self-resetting sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractableSwitch : InteractableBehaviour
{
    public List<InteractableStateController> listeners = new List<InteractableStateController>();

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Inspect;
    }

    public override void OnInteract(GameEntity e)
    {
        base.OnInteract(e);
        // With no controller on this GameObject, interaction runs only the base behaviour.
        if(TryGetComponent<InteractableStateController>(out var stateController))
        {
            stateController.AdvanceState();
        }
    }

    protected override IEnumerable<IInteractableListener> GetInteractableListeners()
    {
        foreach (var c in listeners)
            yield return c.GetComponent<IInteractableListener>();
    }

    public override bool ReadyForInteractivityReset()
    {
        foreach(var c in listeners)
        {
            if (c.isBusy)
                return false;
        }
        return true;
    }
}
