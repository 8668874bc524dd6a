/*
 * Inventory trinket slot that reacts to mouse pointer enter, exit and click by playing its
 * animations and sending its relays with the occupiedOwner item. Hover is ignored while a mouse is
 * in use but the cursor is hidden, and hiding the cursor while the slot is hovered forces an exit.
 * Its lock icons and next-unlock level label are set from outside by the slots controller.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Gardaro;
using ProjectStar;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIInventoryTrinketSlotElement : UIInventorySlotElementBase<InventoryItemBase>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Relay<InventoryItemBase> onMouseSelection = new Relay<InventoryItemBase>();
    public Relay onMouseSelectionExit = new Relay();
    public Relay<InventoryItemBase> onMouseSelectionConfirm = new Relay<InventoryItemBase>();

    public GameObject unlockIconRoot;
    public GameObject lockIconRoot;

    public GameObject lockThresholdLevelRoot;
    public TMPro.TextMeshProUGUI lockThresholdLevelValue;

    public UIInventoryBtnAnim interactionAnim;
    public bool isMouseSelected;

    private void Awake()
    {
        // Added in Awake and removed in OnDestroy, so the handler stays subscribed for the
        // object's whole lifetime, including while it is inactive.
        UpdateCursorStateSystem.onMouseCursorVisibiltyToggled.AddListener(OnMouseCursorVisibiltyToggledHandler);
    }

    private void OnDestroy()
    {
        UpdateCursorStateSystem.onMouseCursorVisibiltyToggled.RemoveListener(OnMouseCursorVisibiltyToggledHandler);
    }

    private void OnMouseCursorVisibiltyToggledHandler()
    {
        if (!Cursor.visible && isMouseSelected)
        {
            // Passes null, which OnPointerExit allows because it never reads eventData.
            OnPointerExit(null);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (GameplayHelper.HasMouseInput() && !Cursor.visible)
        {
            return;
        }

        interactionAnim.PlaySelect(contentDisplay.gameObject);
        onMouseSelection?.Dispatch(occupiedOwner);
        isMouseSelected = true;

        SoundData sound = GameConfig.Instance.audioConfig.uiButtonHover;
        Contexts.sharedInstance.audio.PlaySound(sound);

        // If the keyboard-and-mouse player's current grid selection is a MagicGridCell, its
        // selection is shown as deselected while the mouse hovers this slot.
        int playerID = ControllerManager.Instance.GetKBMPlayerID();
        GUIEntity uiEntity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerID);
        if (uiEntity != null)
        {
            UIButton btn = uiEntity.playerUIButtonSelection.button;
            if (btn is MagicGridCell)
            {
                btn.ShowDeselectionAnim();
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        interactionAnim.PlayDeselect(contentDisplay.gameObject);
        onMouseSelectionExit?.Dispatch();
        isMouseSelected = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only pointerId -1, the left mouse button in Unity's EventSystem, confirms; the slot is
        // then emptied with animation.
        if (eventData.pointerId == -1)
        {
            interactionAnim.PlaySelectConfirm(contentDisplay.gameObject);
            onMouseSelectionConfirm?.Dispatch(occupiedOwner);
            Vacate(true);
        }
    }

    public override void Populate(GameEntity playerEntity, InventoryItemBase item, bool playAnim)
    {
        base.Populate(playerEntity,item, playAnim);
        // item must not be null, since its icon is read directly.
        contentDisplay.sprite = item.GetItemUIIcon();
    }

    public override void RefreshLockStatusDisplay(bool locked)
    {
        unlockIconRoot.gameObject.SetActive(!locked);
        lockIconRoot.gameObject.SetActive(locked);
    }

    public void ToggleNextLockThresholdLevel(bool value, int levelValue)
    {
        lockThresholdLevelRoot.gameObject.SetActive(value);

        // The level text is updated even when the label is being hidden.
        lockThresholdLevelValue.text = levelValue.ToString();
    }
}
