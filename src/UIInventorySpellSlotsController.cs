/*
 * Builds a fixed pool of spell slot elements at Awake and maps a player's equipped spells onto
 * them by input action id. PopulateSpellSlots binds to one player: it clears the previous binding,
 * assigns action ids to slots in slot-info order, subscribes to table updates and fills the slots.
 * After that, each table update refills the single slot whose action id matches. Cleanup must run
 * before rebinding, because the subscription is tied to the stored player.
 */
using Sigtrap.Relays;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static EquippedSpells.SpellSlotInfo;

using Random = UnityEngine.Random;
using ProjectStar;

public class UIInventorySpellSlotsController : MonoBehaviour
{
    public GameObject subPanelRoot;
    public UIInventorySpellSlotElement slotPrefab;

    List<UIInventorySpellSlotElement> clonedSlots = new List<UIInventorySpellSlotElement>();
    GameEntity playerOwner;

    /// <summary>
    /// The pool size is fixed here; subclasses may override it.
    /// </summary>
    protected virtual int GetMaxSlots()
    {
        return 4;
    }

    public IEnumerable<UIInventorySpellSlotElement> GetClonedSlots()
    {
        return clonedSlots;
    }

    void Awake()
    {
        PrecreateSpellSlots();
    }

    /// <summary>
    /// Slots come from the GameObjectManager pool. Setting the local scale to 1 after reparenting
    /// undoes any scale change that reparenting introduces.
    /// </summary>
    void PrecreateSpellSlots()
    {
        for (int i = 0; i < GetMaxSlots(); ++i)
        {
            var go = GameObjectManager.Instance.Spawn(slotPrefab.name).GetComponent<UIInventorySpellSlotElement>();
            go.transform.SetParent(subPanelRoot.transform);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            clonedSlots.Add(go);
            go.transform.SetAsLastSibling();
            
            go.slotID = i;
        }
    }

    /// <summary>
    /// Returns null without binding when the player has no equipped spells, for example when the
    /// entity is null. Otherwise it returns the whole pool, including slots that got no action id.
    /// </summary>
    public List<UIInventorySpellSlotElement> PopulateSpellSlots(GameEntity playerEntity)
    {
        Cleanup();

        var equippedSpells = GetTargetEquippedSpells(playerEntity);
        if (equippedSpells == null)
        {
            return null;
        }
        equippedSpells.onEquippedSpellInfoTableUpdated.AddListener(OnEquippedSpellInfoTableUpdated,false);

        playerOwner = playerEntity;

        var spellSlotsInfo = equippedSpells.GetAllSpellSlotInfo();
        int spellSlotInfoIndex = 0;
        // The slot infos are matched to pool slots by position, so the first info's action id goes
        // to slot 0, and so on.
        foreach(var info in spellSlotsInfo)
        {
            var spellSlot = clonedSlots[spellSlotInfoIndex];
            spellSlot.SetInputActionID(playerEntity, info.inputActionID);
            spellSlot.slotID = spellSlotInfoIndex;

            spellSlotInfoIndex += 1;
        }

        RefreshSlots(playerEntity, false);
        return clonedSlots;
    }

    protected virtual EquippedSpells GetTargetEquippedSpells(GameEntity playerEntity)
    {
        return playerEntity?.equippedSpells.value;
    }

    /// <summary>
    /// RemoveAll also drops relay listeners that other code added to the slots. The subscription is
    /// removed from the stored player, not from whoever calls this.
    /// </summary>
    public void Cleanup()
    {
        foreach (var spellSlot in clonedSlots)
        {
            spellSlot.onMouseSelection.RemoveAll();
            spellSlot.onMouseSelectionExit.RemoveAll();
            spellSlot.onMouseSelectionConfirm.RemoveAll();
        }

        if (playerOwner != null)
        {
            var equippedSpells = GetTargetEquippedSpells(playerOwner);
            if (equippedSpells == null)
            {
                return;
            }
            equippedSpells.onEquippedSpellInfoTableUpdated.RemoveListener(OnEquippedSpellInfoTableUpdated);
        }
        playerOwner = null;
    }

    /// <summary>
    /// Every slot is first unlocked and emptied, then each equipped spell goes to the slot whose
    /// action id matches it. A spell with no matching slot is not shown.
    /// </summary>
    private void RefreshSlots(GameEntity playerEntity, bool playAnim)
    {
        for (int i = 0; i < clonedSlots.Count; ++i)
        {
            var slot = clonedSlots[i];
            slot.RefreshLockStatusDisplay(false);
            slot.Vacate(playAnim);
        }
        
        var info = GetTargetEquippedSpells(playerOwner).GetEquippedSpellSlotInfo();
        foreach (var spellSlot in info)
        {
            var availSlot = clonedSlots.Find(item => { return item.spellInputActionID == spellSlot.inputActionID; });
            if (availSlot != null)
            {
                availSlot.Populate(playerEntity, spellSlot.spell, playAnim);
            }
        }
    }

    /// <summary>
    /// Always vacates with animation, so a null spell just empties the slot. A swap plays the outro
    /// before the new spell's intro.
    /// </summary>
    private void OnEquippedSpellInfoTableUpdated(int actionInputID, int index, SpellBase targetSpell)
    {
        var availSlot = clonedSlots.Find(item => { return item.spellInputActionID == actionInputID; });
        if (availSlot != null)
        {
            availSlot.Vacate(true);

            if (targetSpell != null)
            {
                availSlot.Populate(playerOwner, targetSpell, true);
            }
        }
    }
}
