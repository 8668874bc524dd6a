using System;
using ProjectStar.UI;
using UnityEngine;

/// <summary>
/// Animations for the states of a selectable button. A state a subclass does not override
/// plays nothing and does not invoke the callback.
/// </summary>
public abstract class UISelectableBtnAnim : UIAnimBase
{
    public virtual void PlaySelect(GameObject target, Action animCompleteCalback = null)
    {
    }

    public virtual void PlayDeselect(GameObject target, Action animCompleteCalback = null)
    {
    }

    public virtual void PlaySelectConfirm(GameObject target, Action animCompleteCalback = null)
    {
    }

    public virtual void PlayDeselectConfirm(GameObject target, Action animCompleteCalback = null)
    {
    }

    public virtual void PlaySelectConfirmHeld(GameObject target, Action animCompleteCalback = null)
    {
    }

    public virtual void PlaySelectConfirmHeldReleased(GameObject target, Action animCompleteCalback = null)
    {
    }

    public virtual void PlaySelectConfirmedDenied(GameObject target, Action animCompleteCalback = null)
    {
    }
}
