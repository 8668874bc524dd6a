/*
 * A pooled grid cell button that shows a sprite on a background, records which players occupy it
 * as a bit mask, and can refuse confirmation by other players when exclusive. Populate fills it
 * either for a grid position or as an empty buffer cell, and ResetUIButton returns it to a blank
 * state before reuse. Occupancy drives the visibility of the occupied icon and the tooltip across
 * ToggleContentOccupiedByPlayer, Select and Deselect. processMouseSelectLogic is set by
 * ToggleMouseInteractable and restored on pointer exit, and it gates pointer enter and pointer
 * down. A refused confirmation shakes the display and plays the disabled sound.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Localization.Tables;
using Gardaro;
using ProjectStar;
using ProjectStar.UI;

public class UIGridCell : UIButton, IPoolable, IDisableInPool, IRetainPositionInPool
{
    public Image occupiedIcon;
    public Image contentBG;
    public Image content;

    [Tooltip("play when whole page of cells are being swapped out")]
    public UIAnimBase cellSwapAnim;
    [Tooltip("requirement to rotate background cell")]
    public bool rngRotateBG;

    public List<Sprite> occupiedIcons = new List<Sprite>();

    /// <summary>
    /// Bit n set means player n, e.g. players 0 and 2 give 0b101 = 5.
    /// </summary>
    protected int occupantIndexFlag = 0; // stores which players occupied the cell, one bit per player
    public bool exclusiveSelectionConfirmed; // only one player can occupy the cell
    
    public Vector2Int rowCol { get; private set; }
    public int tableIndex { get; private set; }
    public bool isPopulated { get; private set; }
    public int GetOccupantIndexFlag() => occupantIndexFlag;
    public bool IsOccupied() => occupantIndexFlag != 0;

    private Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay => _onReturnToPoolRelay;

    public GameObject tooltipRoot;
    public Image magicMirrorEquippedIcon;

    /// <summary>
    /// When false, pointer enter and pointer down are ignored. Pointer exit and ResetUIButton set
    /// it back to true.
    /// </summary>
    private bool processMouseSelectLogic = true;

    GameObject IPoolable.gameObject => this.gameObject;

    /// <summary>
    /// Base cells cache no item, so lookups by item only match in subclasses that override this.
    /// </summary>
    public virtual InventoryItemBase GetCachedInventoryItem()
    {
        return null;
    }

    public void PlayCellShowSwapAnim(Action callback = null)
    {
        // While the inventory panel is animating, the intro is skipped and the callback runs at
        // once, so callers waiting on it still continue.
        if (Contexts.sharedInstance.gUI.inventoryPanel.value.isAnimating)
        {
            callback?.Invoke();
            return;
        }

        cellSwapAnim.PlayIntro(this.display, callback);
    }

    public void PlayCellHideSwapAnim(Action callback = null)
    {
        cellSwapAnim.PlayOutro(this.display, callback);
    }

    #region Button Logic
    public override void ResetUIButton()
    {
        base.ResetUIButton();

        content.sprite = null;
        // -1 marks a cell holding no table entry, the same value buffer cells are populated with.
        tableIndex = -1;
        occupiedIcon.gameObject.SetActive(false);
        content.gameObject.SetActive(false);
        contentBG.gameObject.SetActive(false);

        if(tooltipRoot != null)
        {
            tooltipRoot.SetActive(false);
        }

        this.prevNavigationLink = null;
        isPopulated = false;
        occupantIndexFlag = 0;

        processMouseSelectLogic = true;
    }

    protected override bool CanProcessOnPointerEnter()
    {
        return processMouseSelectLogic;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if(!processMouseSelectLogic)
        {
            return;
        }

        base.OnPointerDown(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

        processMouseSelectLogic = true;
    }
    #endregion

    public virtual void RefreshContent(int playerIndex) { }
    #region Custom Logics

    public virtual void SetContentLink<T>(T content) { }
    public virtual void Populate(Sprite displaySprite, int tableIndexRef, int occupiedPlayerID, int row, int col)
    {
        // rotate bg cell
        if(rngRotateBG)
        {
            // Integer Random.Range excludes the upper bound, so the background turns by 0, 90, 180
            // or 270 degrees.
            int randomMultiplier = UnityEngine.Random.Range(0, 4);
            contentBG.transform.rotation = Quaternion.Euler(0, 0, 90 * randomMultiplier);

            // also follow
            if (occupiedIcon)
            {
                occupiedIcon.transform.rotation = contentBG.transform.rotation;
            }
        }


        // A null sprite makes a buffer cell. It is not selectable, its content and background are
        // hidden, and isPopulated is false, so grid navigation skips it.
        bool activateCell = displaySprite != null;

        content.sprite = displaySprite;
        GetComponent<Selectable>().enabled = activateCell;
        occupiedIcon.gameObject.SetActive(false);
        content.gameObject.SetActive(activateCell);
        contentBG.gameObject.SetActive(activateCell);

        tableIndex = tableIndexRef;
        rowCol = new Vector2Int(row, col);
        // A negative player ID leaves the mask untouched, because the index check in
        // ToggleContentOccupiedByPlayer returns early.
        this.ToggleContentOccupiedByPlayer(occupiedPlayerID >= 0, occupiedPlayerID);
        isPopulated = activateCell;

        if(fillLayer != null)
        {
            fillLayer.fillAmount = 0;
        }

        if(magicMirrorEquippedIcon != null)
        {
            magicMirrorEquippedIcon.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Navigation Logic
    public override Selectable FindSelectableOnRight()
    {
        // Keeps a rightward neighbour only if it is another grid cell, so moving right never
        // leaves the grid for some other selectable.
        Selectable selectable = base.FindSelectableOnRight();

        // selectable has to be UIGridCell
        if(selectable != null)
        {
            var gridCell = selectable.GetComponent<UIGridCell>();
            if(gridCell)
            {
                return selectable;
            }
        }

        return null;
    }
    #endregion

    #region Selection Logic
    protected virtual void ToggleContentOccupiedByPlayer(bool occupyFlag, int playerIndex)
    {
        // Player indices without a matching icon in occupiedIcons are ignored, which also keeps
        // the shift below in range.
        if(playerIndex >= occupiedIcons.Count || playerIndex < 0)
        {
            return;
        }

        // bit flag the player onto the cell
        if (occupyFlag)
        {
            // e.g. adding player 1 to a mask of 1 gives 3, and clearing player 0 from that then
            // gives 2. The icon shows the sprite of the player most recently added.
            occupantIndexFlag |= (1 << playerIndex);

            // an icon for each player
            Sprite iconRef = occupiedIcons[playerIndex];
            this.occupiedIcon.sprite = iconRef;
        }
        else
        {
            occupantIndexFlag &= ~(1 << playerIndex);
        }
        // The icon stays visible while any player remains on the cell.
        occupiedIcon.gameObject.SetActive(occupantIndexFlag != 0);

        if (tooltipRoot != null)
        {
            tooltipRoot.gameObject.SetActive(false);
        }
    }

    protected virtual bool CanSelectConfirm(int playerIndex, bool isMouseInput)
    {
        // confirming disabled if the cell is exclusive and already occupied by another player
        if (exclusiveSelectionConfirmed && occupantIndexFlag != 0 && (occupantIndexFlag & (1 << playerIndex)) == 0)
        {
            // e.g. with mask 1 on an exclusive cell, player 0 may confirm, but player 1 gets 1 & 2
            // == 0 and is refused. An empty mask lets anyone confirm.
            return false;
        }

        return true;
    }

    public override void SelectConfirm(int playerIndex = -1, bool isMouseInput = false)
    {       
        // A refused confirm still reports to the GUI context, with the last argument true, and
        // then stops before any state changes.
        if(!CanSelectConfirm(playerIndex, isMouseInput))
        {
            ShowReject(playerIndex, isMouseInput);
            Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelectionConfirm(playerIndex, this, isMouseInput, true);
            return;
        }

        // Sets confirmed and clears not-confirmed together, so the two flags are not both set
        // after a confirm.
        this.buttonState |= ButtonState.SelectedConfirmed;
        this.buttonState &= ~ButtonState.SelectedNotConfirmed;

        displayAnim?.PlaySelectConfirm(display);
        OnSelectionConfirmed?.Dispatch(this, playerIndex);

        // While the reject shake runs, reselection is left to the shake's completion callback.
        if (!isShowingRejectAnim)
        {
            Select(playerIndex, isMouseInput);
        }

        Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelectionConfirm(playerIndex, this, isMouseInput);

        // The sound is read from the game config on first use and kept in the field for later
        // confirms.
        if (selectConfirmSfx == null)
        {
            var config = AddressableSingletonScriptableObject<GameConfig>.Instance;
            selectConfirmSfx = config.audioConfig.uiButtonSelect;
        }

        Contexts.sharedInstance.audio.PlaySound(selectConfirmSfx, Vector3.zero);
    }

    public override void OnSelectAnimationOver()
    {
        base.OnSelectAnimationOver();

        var guiContext = Contexts.sharedInstance.gUI;
        // Destroys any inventory preview entity keyed by the GUID that subclasses return from
        // GetCachedRepresentationOwnerGUID.
        var cachedContextRef = guiContext.GetEntityWithInventoryItemPreviewStateGUID(GetCachedRepresentationOwnerGUID());
        if (cachedContextRef != null)
        {
            cachedContextRef.isDestroyed = true;
        }
    }

    public override void Select(int playerIndex, bool isMouseInput)
    {
        base.Select(playerIndex, isMouseInput);

        if (tooltipRoot != null)
        {
            tooltipRoot.gameObject.SetActive(occupantIndexFlag != 0);
        }
    }

    public override void Deselect()
    {
        base.Deselect();

        // The tooltip hides only if the base call left the Selected flag cleared.
        if (!buttonState.HasFlag(ButtonState.Selected))
        {
            if (tooltipRoot != null)
            {
                tooltipRoot.gameObject.SetActive(false);
            }
        }
    }

    public override void ShowReject(int playerID, bool isMouseInput)
    {
        // The flag stays true until the shake completes, which stops SelectConfirm from calling
        // Select during the shake.
        isShowingRejectAnim = true;

        displayAnim?.Reset(display);

        RectTransform rectTransform = display.transform as RectTransform;
        // DOKill(true) completes running tweens on the transform, and the ID kill removes any
        // tween registered under its instance ID, so the shake starts from a settled position.
        rectTransform.DOKill(true);
        DOTween.Kill(rectTransform.GetInstanceID());
       
        buttonState |= ButtonState.Selected;
        // Shakes for 0.5 seconds with strength 18 and vibrato 150. SetUpdate(true) runs it on
        // unscaled time. On completion the select animation replays only if the button is still
        // selected.
        rectTransform.DOShakeAnchorPos(0.5f, 18f, 150, 90f, false, true).SetUpdate(true).OnComplete(() =>
        {
            isShowingRejectAnim = false;
            if (buttonState.HasFlag(ButtonState.Selected))
            {
                displayAnim?.PlaySelect(display);
            }
        });

        var config = AddressableSingletonScriptableObject<GameConfig>.Instance;
        Contexts.sharedInstance.audio.PlaySound(config.audioConfig.uiButtonDisabled, Vector3.zero);
    }

    protected virtual string GetCachedRepresentationOwnerGUID()
    {
        return string.Empty;
    }

    public void ToggleMouseInteractable(bool value)
    {
        processMouseSelectLogic = value;
    }
    #endregion
}
