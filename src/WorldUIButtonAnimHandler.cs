/*
 * Forwards a hide-animation-complete call to the listeners wired on its UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class WorldUIButtonAnimHandler : MonoBehaviour
{
    public UnityEvent OnHideAnimCompleteEvt;

    public void OnHideAnimComplete()
    {
        OnHideAnimCompleteEvt.Invoke();
    }
}
