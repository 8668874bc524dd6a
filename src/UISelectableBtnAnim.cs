using System;
using ProjectStar.UI;
using UnityEngine;

/// <summary>
/// Base asset for button animations that follow selection, confirmation and held input. The
/// default play methods do nothing and never invoke the callback.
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
