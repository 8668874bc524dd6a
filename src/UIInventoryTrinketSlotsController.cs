/*
 * Builds and maintains the trinket slot elements in the inventory. Awake spawns one slot per entry
 * in the configured level threshold list, with divider objects between them. Initialize marks each
 * slot locked or unlocked by player level, empties them all, then fills free slots with the
 * player's equipped trinkets in list order. EquipHandler and UnequipHandler later change single
 * slots, matched by occupiedOwner.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaro;
using ProjectStar;
using UnityEngine;

public class UIInventoryTrinketSlotsController : MonoBehaviour
{
    public int maxSlotsPerRow = 4;

    public GameObject trinketSubPanelRoot;

    public UIInventoryTrinketSlotElement trinketSlotPrefab;
    public GameObject dividerPrefab;

    public List<UIInventoryTrinketSlotElement> clonedTrinketSlots = new List<UIInventoryTrinketSlotElement>();

    protected virtual void Awake()
    {
        CreateTrinketSlots();
    }
    public virtual void Initialize(GameEntity playerEntity)
    {
        RefreshSlots(false);
        RefreshContentSlots(playerEntity, false);
    }

    protected virtual int GetMaxTrinketSlots()
    {
        return GameConfig.Instance.player.trinketSlotsLevelThreshold.Count;
    }
    private void CreateTrinketSlots()
    {
        int maxTrinketSlots = GetMaxTrinketSlots();
        // A divider goes before every slot, plus an extra one after each slot whose index plus one
        // is a multiple of maxSlotsPerRow. With 4 per row and 6 slots the order is D S0 D S1 D S2
        // D S3 D D S4 D S5.
        for (int i = 0; i < maxTrinketSlots; i++)
        {
            Instantiate(dividerPrefab, trinketSubPanelRoot.transform);

            // Slots come from GameObjectManager by prefab name, while dividers are instantiated;
            // local scale is reset to 1 after reparenting.
            GameObject clonedGameObject = GameObjectManager.Instance.Spawn(trinketSlotPrefab.name);
            UIInventoryTrinketSlotElement newSlotInstance = clonedGameObject.GetComponent<UIInventoryTrinketSlotElement>();
            newSlotInstance.transform.SetParent(trinketSubPanelRoot.transform);
            newSlotInstance.transform.localScale = new Vector3(1, 1, 1);

            clonedTrinketSlots.Add(newSlotInstance);
            newSlotInstance.transform.SetAsLastSibling();
            // slotID equals the slot's index in clonedTrinketSlots.
            newSlotInstance.slotID = i;

            if (i != 0 && (i + 1) % maxSlotsPerRow == 0)
            {
                Instantiate(dividerPrefab, trinketSubPanelRoot.transform);
            }
        }
    }

    protected virtual int GetPlayerUnlockedSlots(out int nextLockedThresholdLevel)
    {
        return GameplayHelper.GetPlayerLevelUnlockedThresholdSlots(out nextLockedThresholdLevel, 
            GameConfig.Instance.player.trinketSlotsLevelThreshold);
    }
    protected void RefreshSlots(bool playAnim)
    {
        // With 2 unlocked slots, slots 0 and 1 are unlocked, slot 2 onward is locked, and only
        // slot 2 shows nextLockedThresholdLevel. When every slot is unlocked, no slot shows a
        // threshold.
        int playerDrivenUnlockedSlots = GetPlayerUnlockedSlots(out int nextLockedThresholdLevel);

        for (int i = 0; i < clonedTrinketSlots.Count; i++)
        {
            UIInventoryTrinketSlotElement item = clonedTrinketSlots[i];
            item.gameObject.SetActive(true);

            bool idxIsLocked = i >= playerDrivenUnlockedSlots;
            item.RefreshLockStatusDisplay(idxIsLocked);
            // Every slot is emptied here, so RefreshContentSlots must run afterward to refill
            // them.
            item.Vacate(playAnim);

            if (i == playerDrivenUnlockedSlots)
            {
                item.ToggleNextLockThresholdLevel(true, nextLockedThresholdLevel);
            }
            else
            {
                item.ToggleNextLockThresholdLevel(false, 0);
            }
        }
    }

    protected virtual void RefreshContentSlots(GameEntity playerEntity, bool playAnim)
    {
        IEnumerable<Equipment> trinketList = playerEntity.equippedItems.value.GetTrinketList();
        
        foreach (Equipment equipment in trinketList)
        {
            if (equipment != null)
            {
                // Each trinket takes the first empty slot, whatever its lock state. Null entries
                // are skipped, and trinkets beyond the last empty slot are not shown.
                UIInventoryTrinketSlotElement item = clonedTrinketSlots.Find(item => item.occupiedOwner == null);
                if (item != null)
                {
                    item.Populate(playerEntity, equipment, playAnim);
                }
            }
        }
    }

    public UIInventoryTrinketSlotElement GetLeftSlot()
    {
        // Returns null when no slots were created.
        return clonedTrinketSlots.FirstOrDefault();
    }

    public System.Collections.IEnumerable GetClonedTrinketSlots()
    {
        return clonedTrinketSlots;
    }

    public virtual void EquipHandler(GameEntity playerEntity,InventoryItemBase entry)
    {
        // With no empty slot the new item is not shown.
        UIInventoryTrinketSlotElement emptySlot = clonedTrinketSlots.Find(item => item.occupiedOwner == null);
        if (emptySlot != null)
        {
            emptySlot.Populate(playerEntity, entry, true);
        }
    }

    public void UnequipHandler(GameEntity entity, InventoryItemBase entry, bool playSlotRefreshAnim = true)
    {
        // Matches the slot holding this exact item reference; if none does, nothing changes.
        UIInventoryTrinketSlotElement clonedTrinketSlotElement = clonedTrinketSlots.Find(item => item.occupiedOwner == entry);
        if (clonedTrinketSlotElement != null)
        {
            clonedTrinketSlotElement.Vacate(playSlotRefreshAnim);
        }
    }

    public virtual void Cleanup()
    {
        
    }
}
