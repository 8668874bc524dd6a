/*
 * Inventory spell slot that shows an equipped spell and reports mouse hover, exit and click
 * through relays carrying the slot's spell. It tracks whether the mouse has selected it, and drops
 * that state when the keyboard/mouse player selects another UI button or when the inventory tab
 * changes. OnEnable and OnDisable add and remove it as a listener on every player button-selection
 * entity and on the inventory panel. The input action id set by the controller decides which
 * equipped spell lands in this slot and which button the legend shows.
 */
using DG.Tweening;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;

public class UIInventorySpellSlotElement : UIInventorySlotElementBase<SpellBase>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPlayerUIButtonSelectionListener, IUIInventoryTabLinkListener
{
    public TextMeshProUGUI slotButtonPrompt;
    public GameObject hitBox;
    public UIInventoryBtnAnim interactionAnim;
    public UIButtonLegend buttonLegend;

    public int spellInputActionID { get; private set; }

    private bool isMouseSelected = false;

    public Relay<Spell> onMouseSelection = new Relay<Spell>();
    public Relay onMouseSelectionExit = new Relay();
    public Relay<Spell> onMouseSelectionConfirm = new Relay<Spell>();

    /// <summary>
    /// Slot controllers match equipped spells to slots by this id, so it must be set before
    /// populating.
    /// </summary>
    public void SetInputActionID(GameEntity playerEntity, int actionID)
    {
        buttonLegend.UpdateInteractionInputActionID(actionID, playerEntity.playerId.value);
        spellInputActionID = actionID;
    }

    /// <summary>
    /// Needs a non-null player entity. The hit box is enabled only when the spell's owner is the
    /// keyboard/mouse player, so other players' slots take no pointer input.
    /// </summary>
    public override void Populate(GameEntity playerEntity, SpellBase item, bool playAnim)
    {
        base.Populate(playerEntity, item, playAnim);
        contentDisplay.sprite = item.spellLevelConfig.UISprite;
        slotButtonPrompt.gameObject.SetActive(true);

        var localPlayerID = ControllerManager.Instance.GetKBMPlayerID();
        var spellplayerId = playerEntity.playerId.value;

        hitBox.gameObject.SetActive(localPlayerID == spellplayerId);
    }

    private void OnEnable()
    {
        var uiButtonSelections = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        foreach (GUIEntity gui in uiButtonSelections)
        {
            gui.AddPlayerUIButtonSelectionListener(this);
        }

        var inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (inventoryPanelEntity != null)
        {
            inventoryPanelEntity.AddUIInventoryTabLinkListener(this);
        }
    }

    private void OnDisable()
    {
        var uiButtonSelections = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        foreach (GUIEntity gui in uiButtonSelections)
        {
            // The has-checks protect against removing a listener that is no longer present.
            if (gui.hasPlayerUIButtonSelectionListener)
            {
                gui.RemovePlayerUIButtonSelectionListener(this);
            }
        }

        var inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (inventoryPanelEntity != null && inventoryPanelEntity.hasUIInventoryTabLinkListener)
        {
            inventoryPanelEntity.RemoveUIInventoryTabLinkListener(this);
        }
    }

    public override void Vacate(bool playAnim)
    {
        base.Vacate(playAnim);
        hitBox.gameObject.SetActive(false);
        slotButtonPrompt.gameObject.SetActive(false);
    }

    #region IPointerEnterHandler
    /// <summary>
    /// Hover is ignored while the cursor is hidden. The dispatched spell is null when the slot is
    /// empty or holds a non-Spell item.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!Cursor.visible)
        {
            return;
        }

        interactionAnim.PlaySelect(contentDisplay.gameObject, null);
        onMouseSelection.Dispatch(occupiedOwner as Spell);
        isMouseSelected = true;

        var raud = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.uiButtonHover;
        Contexts.sharedInstance.audio.PlaySound(raud);

        var localPlayerID = ControllerManager.Instance.GetKBMPlayerID();

        //for each player they have different button selection
        var uiButtonSelectionEntity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(localPlayerID);
        // If the keyboard/mouse player's current selection is a magic grid cell, it plays that
        // cell's deselection, so the grid and this slot are not highlighted together.
        if (uiButtonSelectionEntity != null)
        {
            var oldButton = uiButtonSelectionEntity.playerUIButtonSelection.button;
            if (oldButton is MagicGridCell)
            {
                oldButton.ShowDeselectionAnim();
            }
        }
    }
    #endregion

    #region IPointerExitHandler
    /// <summary>
    /// Other handlers call this with null. That works because eventData is not read.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        interactionAnim.PlayDeselect(contentDisplay.gameObject, null);
        onMouseSelectionExit.Dispatch();
        isMouseSelected = false;
    }
    #endregion

    #region IPointerClickHandler
    public void OnPointerClick(PointerEventData eventData)
    {
        //only care about mouse clicks
        if (eventData.pointerId != -1)
        {
            return;
        }
        interactionAnim.PlaySelectConfirm(contentDisplay.gameObject, null);
        onMouseSelectionConfirm.Dispatch(occupiedOwner as Spell);
    }
    #endregion

    /// <summary>
    /// Reacts only to the keyboard/mouse player and only while this slot is mouse-selected. Moving
    /// to a magic grid cell just clears the highlight without dispatching onMouseSelectionExit; any
    /// other button runs the full exit.
    /// </summary>
    public void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        var localPlayerID = ControllerManager.Instance.GetKBMPlayerID();
        if (playerID == localPlayerID)
        {
            if (isMouseSelected)
            {
                if (button.GetComponent<MagicGridCell>() != null)
                {
                    interactionAnim.PlayDeselect(contentDisplay.gameObject, null);
                    isMouseSelected = false;
                }
                else
                {
                    OnPointerExit(null);
                }
            }
        }
    }

    /// <summary>
    /// Any tab change clears the hover state, whichever tab was chosen.
    /// </summary>
    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn tabBtn)
    {
        OnPointerExit(null);
    }
}
