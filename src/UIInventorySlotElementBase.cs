/*
 * Base for an inventory slot that holds one item of type T, shows its display image and animates
 * filling, emptying and rejection. occupiedOwner is the only record of what the slot holds, and
 * slot controllers use it to find free slots.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ProjectStar.UI;

public abstract class UIInventorySlotElementBase<T> : MonoBehaviour where T : class
{
    public Image baseBGImage;
    public Image contentDisplay;
    public List<UIAnimBase> populateAnims = new List<UIAnimBase>();

    public T occupiedOwner { get; private set; }

    RectTransform rectTransform;
    public Color lockedIconColor;
    public int slotID = -1;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        occupiedOwner = null;
    }

    /// <summary>
    /// Records the item, shows the content image with either played or snapped intro animations,
    /// and hides the empty-slot background.
    /// </summary>
    public virtual void Populate(GameEntity playerEntity, T item, bool playAnim)
    {
        occupiedOwner = item;
        contentDisplay.gameObject.SetActive(true);
        if (playAnim)
        {
            populateAnims.ForEach(a => { a.PlayIntro(contentDisplay.gameObject, null); });
        }
        else
        {
            populateAnims.ForEach(a => { a.SnapIntro(contentDisplay.gameObject, null); });
        }
        baseBGImage.enabled = false;
    }

    /// <summary>
    /// The outro plays only if the slot held something. The image is then hidden in the outro
    /// callback, so it stays visible until the animation ends. The owner is cleared at once either
    /// way, so the slot counts as free during the outro.
    /// </summary>
    public virtual void Vacate(bool playAnim)
    {
        if (occupiedOwner != null && playAnim)
        {
            populateAnims.ForEach(item => 
            { 
                item.PlayOutro(contentDisplay.gameObject,()=> 
                {
                    contentDisplay.gameObject.SetActive(false);
                }); 
            });
        }
        else
        {
            contentDisplay.gameObject.SetActive(false);
        }
        occupiedOwner = null;
        baseBGImage.enabled = true;
    }

    /// <summary>
    /// Only tints the background and hides the content. It does not clear occupiedOwner.
    /// </summary>
    public virtual void RefreshLockStatusDisplay(bool locked)
    {
        baseBGImage.color = locked ? lockedIconColor : Color.white;
        contentDisplay.gameObject.SetActive(false);
    }

    public void ShowReject()
    {
        if (rectTransform != null)
        {
            // Completes any running tween first, so repeated rejects shake from the settled
            // position instead of a drifted one.
            rectTransform.DOKill(true);
            rectTransform.DOShakeAnchorPos(0.5f, 18f, 150, 90, false, true).SetUpdate(true);
        }
    }
}
