using System.Collections.Generic;
using DG.Tweening;
using Gardaro;
using Gardaro.ProjectStar;
using ProjectStar;
using ProjectStar.Data;
using UnityEngine;
using Gardaro.ProjectStar;

/// <summary>
/// An openable chest; ChestData hands it its settings on enable. Interacting opens it once: the
/// chest ID is saved, the open animation plays, and its loot events (LootAnimationEventBehaviour)
/// drop the loot table, one weighted random equipment item and the loot table's quest items. A
/// chest without an animation drops everything at once.
/// </summary>
public class ChestBehaviour : InteractableBehaviour
{
    public KeyData requiredKey;
    public bool dontScaleLootBasedOnLevel;
    /// <summary>
    /// Dispatched once the awarded equipment's panel is done, or on opening when no equipment is
    /// awarded.
    /// </summary>
    public Sigtrap.Relays.Relay onItemPanelComplete = new Sigtrap.Relays.Relay();

    private LootTable lootTable;
    private ChestID chestID;
    private ChestData.ChestType chestType;
    private int chestLevel = 1;
    /// <summary>
    /// Zero or less: the item level comes from the chest level.
    /// </summary>
    private int itemLevel;
    private EquipmentLootTableItem[] itemLoot;
    private bool autoSave;
    private bool isOpened;
    private readonly Dictionary<string, AnimationClip> animationClips = new Dictionary<string, AnimationClip>();

    protected override void Link(GameEntity entity)
    {
        base.Link(entity);
        entity.AddChest(this);
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Chest;
    }

    public override bool IsOneTimeInteractable()
    {
        return true;
    }

    public override void OnInteract(GameEntity e)
    {
        if (isOpened)
        {
            return;
        }
        isOpened = true;
        Contexts.sharedInstance.game.ReplaceChestInteractor(e);
        base.OnInteract(e);

        SaveGameChestID.currSaveFileInstance?.AddChestID(chestID);
        if (autoSave)
        {
            SingletonMonoBehaviour<SaveGameManager>.Instance.autoSaves.AutoSave((string)null, gameObject.scene.name);
        }

        if (!PlayAnimation("ChestOpen"))
        {
            SpawnLoot();
            RandomLootItem();
            DropQuestItem();
        }
    }

    public ChestID GetChestID() => chestID;
    public void InitializeChestId(ChestID id) => chestID = id;
    public void AddLootTable(LootTable table) => lootTable = table;
    public void AddRequiredKey(KeyData key) => requiredKey = key;
    public void AddChestType(ChestData.ChestType type) => chestType = type;
    public void SetChestLevel(int level) => chestLevel = level;
    public void SetItemLevel(int level) => itemLevel = level;
    public void AddItemLoot(EquipmentLootTableItem[] items) => itemLoot = items;
    public void SetAutoSave(bool value) => autoSave = value;

    public void AddAnimationKeypair(string animationName, AnimationClip clip)
    {
        animationClips[animationName] = clip;
    }

    /// <summary>
    /// Gives the Animation component the registered clips and starts the idle one.
    /// </summary>
    public void RefreshAnimationStates()
    {
        var chestAnimation = GetComponentInChildren<Animation>();
        if (chestAnimation == null)
        {
            return;
        }
        foreach (var pair in animationClips)
        {
            if (pair.Value != null)
            {
                chestAnimation.AddClip(pair.Value, pair.Key);
            }
        }
        PlayAnimation(isOpened ? "ChestOpenFast" : "ChestIdle");
    }

    /// <summary>
    /// Spawned chests leave once opened: after the open animation, the disappear animation plays,
    /// then the chest is destroyed.
    /// </summary>
    public void AddDespawnListener()
    {
        onInteractSuccess.AddOnce(DespawnAfterOpening);
    }

    private void DespawnAfterOpening()
    {
        DOTween.Sequence()
            .AppendInterval(ClipLength("ChestOpen"))
            .AppendCallback(() => PlayAnimation("ChestDisappear"))
            .AppendInterval(ClipLength("ChestDisappear"))
            .AppendCallback(() => UnityEntitasHelper.MarkEntityDestroy(gameObject));
    }

    private float ClipLength(string animationName)
    {
        return animationClips.TryGetValue(animationName, out var clip) && clip != null ? clip.length : 0f;
    }

    public void PlayAppear(SoundData soundData = null, SoundData chimeData = null)
    {
        isOpened = false;
        PlayAnimation("ChestAppear");
        if (soundData != null)
        {
            Contexts.sharedInstance.audio.PlaySound(soundData, transform.position);
        }
        if (chimeData != null)
        {
            Contexts.sharedInstance.audio.PlaySound(chimeData, transform.position);
        }
    }

    /// <summary>
    /// Hands the loot table to the loot drop system, at the chest level unless scaling is off.
    /// </summary>
    public void SpawnLoot()
    {
        if (lootTable?.list == null)
        {
            return;
        }
        Contexts.sharedInstance.game.CreateLootDropEvent(transform.position, lootTable, dontScaleLootBasedOnLevel ? 1 : chestLevel);
    }

    /// <summary>
    /// Awards one equipment item, picked by weight, at the item level, or else at the chest level
    /// scaled by the chest drop multiplier unless scaling is off.
    /// </summary>
    public void RandomLootItem()
    {
        if (itemLoot == null || itemLoot.Length == 0)
        {
            onItemPanelComplete.Dispatch();
            return;
        }
        int totalWeight = 0;
        foreach (var entry in itemLoot)
        {
            totalWeight += entry.weight;
        }
        int roll = Random.Range(0, totalWeight);
        foreach (var entry in itemLoot)
        {
            roll -= entry.weight;
            if (roll < 0)
            {
                int level = itemLevel > 0 ? itemLevel
                    : dontScaleLootBasedOnLevel ? chestLevel
                    : Mathf.CeilToInt(chestLevel * AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.ItemDropFromChestMultiplier);
                Contexts.sharedInstance.game.CreateAddEquipmentCommand(entry.item, level, out int prevLevel, out int newLevel);
                Contexts.sharedInstance.gUI.ShowEquipmentAwardedUIPanel(entry.item, prevLevel, newLevel, () => onItemPanelComplete.Dispatch());
                return;
            }
        }
    }

    public void DropQuestItem()
    {
        if (lootTable?.list == null)
        {
            return;
        }
        foreach (var item in lootTable.list)
        {
            if (item.dropQuestItem != null)
            {
                GameplayHelper.AwardQuestItem(item.dropQuestItem, null);
            }
        }
    }

    private bool PlayAnimation(string animationName)
    {
        var chestAnimation = GetComponentInChildren<Animation>();
        if (chestAnimation == null || !animationClips.TryGetValue(animationName, out var clip) || clip == null)
        {
            return false;
        }
        chestAnimation.Play(animationName);
        return true;
    }
}
