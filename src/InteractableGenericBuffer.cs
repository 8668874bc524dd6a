/*
 * Supplies the base interactable with listeners taken from each listed GameObject's
 * IInteractableListener component, in list order, and reports the Inspect button icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractableGenericBuffer : InteractableBehaviour
{
    public List<GameObject> listeners = new List<GameObject>();
    protected override IEnumerable<IInteractableListener> GetInteractableListeners()
    {
        foreach (GameObject go in listeners)
            yield return go.GetComponent<IInteractableListener>();
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Inspect;
    }
}
