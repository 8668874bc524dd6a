/*
 * Interactable that shows the inspect icon and forwards interactions to each listed trap's
 * listener component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapSwitch:InteractableBehaviour {
    public List<BaseTrapBehaviour> listeners = new List<BaseTrapBehaviour>();
    
    protected override IEnumerable<IInteractableListener> GetInteractableListeners() {
        foreach (var iter in listeners) {
            // Yields one result per listed trap, and yields null when that trap has no such
            // component.
            yield return iter.GetComponent<IInteractableListener>();
        }
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType() {
        return WorldUIButton.ButtonIcon.Inspect;
    }
}
