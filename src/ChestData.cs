/*
 * Holds a chest's authored settings and copies them into the ChestBehaviour and ChestSkin
 * components on the same object each time it is enabled, in the editor as well as in play mode.
 * OnEnable first drops any chest already recorded in the current save. It then configures
 * ChestBehaviour (conditions, loot, key, ID, type, levels, autosave), refreshes the skin, and sets
 * scale, mirroring and trigger radius. Start then registers the animation clips, and UpdatePreview
 * reruns both steps in that order. ChestEvents separately hands out one relay per chest ID, and
 * player spawn points are recomputed from the transform on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProjectStar.Data;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Serialization;
using ProjectStar;

/// <summary>
/// Keeps one parameterless relay per chest ID alongside a single relay that carries the ID itself.
/// </summary>
public class ChestEvents
{
    // chest events
    private Dictionary<ChestID, Sigtrap.Relays.Relay> keyObtained = new Dictionary<ChestID, Sigtrap.Relays.Relay>();
    
    public Sigtrap.Relays.Relay<ChestID> chestIDObtained= new Sigtrap.Relays.Relay<ChestID>();

    /// <summary>
    /// Creates the relay on first request and caches it, so every later call with the same ID
    /// returns the same instance and listeners added earlier still receive dispatches.
    /// </summary>
    public Sigtrap.Relays.Relay GetChestIDEvent(ChestID keyData)
    {
        if (keyObtained.TryGetValue(keyData, out var eventObject))
        {
            return eventObject;
        }

        eventObject = new Sigtrap.Relays.Relay();
        keyObtained.Add(keyData, eventObject);
        return eventObject;
    }
}

[ExecuteInEditMode]
public class ChestData : MonoBehaviour, ILifetimeExpireFlickerTarget
{
    /// <summary>
    /// The serialized level plus the current reward bonus, recomputed on each read; with chestLevel
    /// 3 and a bonus of 2 this reads 5.
    /// </summary>
    public int ChestLevel => chestLevel + GameplayHelper.GetRewardBonusLevels();

    // Chests don't need manual ID's
    [SerializeField] public ChestID chestID;
    
    // the key to open the chest
    public KeyData requiredKey;

    [SerializeField] public ChestType chestType;
    
    public enum ChestType : int
    {
        Normal = 0,
        Rare = 1,
        Legendary = 2,
        Monster = 3,
        Bag = 4,
        Gold = 5,
        Box = 6,
        Squid = 7
    }
    
    [SerializeField] public ChestSize chestSize;
    public enum ChestSize : int
    {
        Big = 0,
        Normal = 1,
        Custom = 2
    }
    
    [SerializeField] public Orientation chestOrientation;

    public enum Orientation : int
    {
        Normal = 0,
        Flipped = 1,
        Random = 2,
    }

    [Tooltip("Drag drop data conditions for interaction to occur")] [SerializeField] public List<BaseInteractionCondition> InteractableConditions = new List<BaseInteractionCondition>();
    
    [SerializeField] [FormerlySerializedAs("itemLevel")] private int chestLevel = 1;

    public bool dontScaleLootBasedOnLevel = false;
    public bool overrideItemLevel = false;
    public int newItemLevel = 0;
    
    [Space] [SerializeField]
    public bool useItemLootTable = false;
    
    [SerializeField] public ProjectStar.Data.EquipmentLootTableItem[] items;
    [SerializeField] public ProjectStar.Data.EquipmentLootTable itemsTable;
    
    [Space]
    public LootTable lootTable;
    
    public AnimationClip ChestIdle;
    public AnimationClip ChestOpen;
    public AnimationClip ChestSpew;
    public AnimationClip ChestDisappear;
    public AnimationClip ChestAppear;
    public AnimationClip ChestOpenFast;

    [HideInInspector] public BoxCollider collider;
    [HideInInspector] public UnityEngine.AI.NavMeshObstacle navObstacle;
    
    public SphereCollider interactableTriggerCollider;

    [Tooltip("This determines the radius in which interactable is triggered, which affects the world UI pop up")]
    public float defaultInteractableTriggerRadius = 1.5f;
    
    [Tooltip("Bags are triggered collected, we need a tighter radius for this")]
    public float bagInteractableTriggerRadius = 0.5f;

    public GameObject chestVisualRoot;

    private ChestBehaviour chestBehaviour;
    private ChestSkin chestSkin;

    #region Save Game Data

    [SerializeField] public bool TriggerAutoSaveWhenOpened = false;

    #endregion

    public bool isSpawned;
    
    public bool enableWaterRipples;
    public GameObject waterFoam;
    
    #region multiple spawn pt locations
    [Range(0f, 3f)]
    public float spawnRadius;
    [Range(0, 180)] 
    public int spawnAngle;
    [Range(0, 360)]
    public int spawnPivotAngle = 90;
    /// <summary>
    /// Every read of the getter clears and refills the same list instance, so a caller that kept a
    /// reference sees its contents change on the next read by anyone.
    /// </summary>
    public bool adhereToSpawnPtSinglePlayerSpawn = false;

    private List<Vector3> _playerPositions = new List<Vector3>();
    
    /// <summary>
    /// Rebuilt on every read, so changes to the position, spawn radius or angles are picked up.
    /// </summary>
    public List<Vector3> playerPositions { 
        get {
            UpdatePlayerPositions();

            return _playerPositions;
        }
    }
    #endregion
    
    /// <summary>
    /// Rotates world right by spawnPivotAngle about Y, then by ±spawnAngle/2 for the two outer
    /// points, and places the third point on their averaged direction. With pivot 90, angle 60 and
    /// radius 2, the outer points lie 2 units out at ±30° around -Z. The middle point's averaged
    /// vector has length cos 30° ≈ 0.866, so it sits about 1.73 units out. An angle of 0 or a
    /// radius of 0 makes all three points coincide.
    /// </summary>
    private void UpdatePlayerPositions()
    {
        _playerPositions.Clear();
    
        Vector3 initialDir = Quaternion.Euler(0, spawnPivotAngle, 0) * Vector3.right;

        Vector3 leftDir = Quaternion.Euler(0, spawnAngle * 0.5f, 0) * initialDir;
        Vector3 rightDir = Quaternion.Euler(0, spawnAngle * -0.5f, 0) * initialDir;

        _playerPositions.Add(transform.position + leftDir * spawnRadius);
        _playerPositions.Add(transform.position + rightDir * spawnRadius);
        _playerPositions.Add(transform.position + (leftDir * 0.5f + rightDir * 0.5f) * spawnRadius);
    }
    
    bool ChestIDIsNull()
    {
        return chestID == null;
    }
    

    /// <summary>
    /// chestBehaviour is assigned only in OnEnable, so it stays null when OnEnable returned early
    /// for an already-opened saved chest, and the clips are then not registered.
    /// </summary>
    public void Start()
    {
        if (chestBehaviour == null)
        {
            return;
        }

        chestBehaviour.AddAnimationKeypair("ChestIdle", ChestIdle);
        chestBehaviour.AddAnimationKeypair("ChestOpen", ChestOpen);
        chestBehaviour.AddAnimationKeypair("ChestSpew", ChestSpew);
        chestBehaviour.AddAnimationKeypair("ChestDisappear", ChestDisappear);
        chestBehaviour.AddAnimationKeypair("ChestAppear", ChestAppear);
        chestBehaviour.AddAnimationKeypair("ChestOpenFast", ChestOpenFast);

        // Runs after every clip is registered, so the states are rebuilt from the complete set.
        chestBehaviour.RefreshAnimationStates();
    }
    
    public void UpdatePreview()
    {
        // OnEnable must come first because Start relies on the chestBehaviour reference it
        // assigns.
        OnEnable();
        Start();
    }

    private void UpdateInteractable()
    {
        // ToList works on a copy, so the default condition added below never ends up in the
        // serialized list, and repeated calls do not stack it.
        chestBehaviour.InteractableConditions = InteractableConditions.ToList();
        
        // always add the default interaction CONDITION 
        chestBehaviour.InteractableConditions.Add(AddressableSingletonScriptableObject<GameConfig>.Instance.chestConfig.interactionCondition);
    }

    private void OnEnable()
    {            
        // The save lookup only happens in play mode; a chest whose ID is in the current save is
        // marked for entity destruction and skips all further setup.
        if(chestID != null && Application.isPlaying && SaveGameChestID.currSaveFileInstance != null)
        {
            if (SaveGameChestID.currSaveFileInstance.ContainsKey(chestID))
            {
                UnityEntitasHelper.MarkEntityDestroy(gameObject);
                return;
            }
        }
        
        // These lookups assume a BoxCollider and a NavMeshObstacle exist on this object or its
        // children; the code below dereferences both without checks.
        if(collider == null)
        {
            collider = GetComponentInChildren<BoxCollider>();
        }

        if (navObstacle == null)
        {
            navObstacle = GetComponentInChildren<NavMeshObstacle>();
        }

        if (transform.localScale.x < 0)
        {
            collider.size = new Vector3(Mathf.Abs(collider.size.x) * -1, collider.size.y, collider.size.z);
        }
        
        chestBehaviour = GetComponent<ChestBehaviour>();

        // Bags and spawned chests get no blocking collider or nav obstacle; only spawned chests
        // also register for despawning.
        if (chestType == ChestType.Bag)
        {
            collider.enabled = false;
            navObstacle.enabled = false;
        }
        else if (isSpawned)
        {
            collider.enabled = false;
            navObstacle.enabled = false;
            chestBehaviour.AddDespawnListener();
        }
        else
        {
            collider.enabled = true;
            navObstacle.enabled = true;
        }
        
        UpdateInteractable();

        chestBehaviour.hideFlags = HideFlags.None;
        chestBehaviour.AddLootTable(lootTable);

        chestBehaviour.AddRequiredKey(requiredKey);

        chestBehaviour.InitializeChestId(chestID);
        
        chestBehaviour.AddChestType(chestType);
        
        // Passes the bonus-adjusted level; an item level override, when enabled, is applied after
        // it.
        chestBehaviour.SetChestLevel(ChestLevel);
        
        if (overrideItemLevel)
        {
            chestBehaviour.SetItemLevel(newItemLevel);
        }
        
        chestBehaviour.dontScaleLootBasedOnLevel = dontScaleLootBasedOnLevel;
        // With useItemLootTable set, the entries come from itemsTable, which must then be
        // assigned.
        chestBehaviour.AddItemLoot(useItemLootTable ? itemsTable.list : items);
        
        chestBehaviour.SetAutoSave(TriggerAutoSaveWhenOpened);
        
        // chestType is copied before UpdateSkin so the skin lookup uses the current type.
        chestSkin = GetComponent<ChestSkin>();

        chestSkin.chestType = chestType;
        
        chestSkin.UpdateSkin();
        
        //size
        if (Application.isPlaying)
        {
            // In play mode the root is reset and the size moves to the visual root's parent. For
            // Custom, an authored root scale of (-2, 2, 2) becomes a parent scale of (2, 2, 2) and
            // a root scale of (1, 1, 1).
            if (chestSize == ChestSize.Normal)
            {
                gameObject.transform.localScale = Vector3.one;

                chestVisualRoot.transform.parent.localScale = AddressableSingletonScriptableObject<GameConfig>.Instance.chestConfig.normalScale;
            }
            else if (chestSize == ChestSize.Big)
            {
                gameObject.transform.localScale = Vector3.one;
                
                chestVisualRoot.transform.parent.localScale = Vector3.one;
            }
            else if (chestSize == ChestSize.Custom)
            {
                Vector3 chestScale = gameObject.transform.localScale;
                if (chestScale.x < 0)
                {
                    chestScale = new Vector3(chestScale.x * -1, chestScale.y, chestScale.z);
                }
                chestVisualRoot.transform.parent.localScale = chestScale;

                //type_variant_special is the one with manual scale for art
                gameObject.transform.localScale = Vector3.one;
            }

            interactableTriggerCollider.gameObject.transform.localScale = AddressableSingletonScriptableObject<GameConfig>.Instance.chestConfig.normalScale;
        }
        else
        {
            // In edit mode only the root is scaled, and a Custom size leaves the authored scale
            // alone.
            if (chestSize == ChestSize.Normal)
            {
                gameObject.transform.localScale = AddressableSingletonScriptableObject<GameConfig>.Instance.chestConfig.normalScale;
            }
            else if (chestSize == ChestSize.Big)
            {
                gameObject.transform.localScale = Vector3.one;
            }
        }
        
        //orientation
        Vector3 orientationScale = gameObject.transform.localScale;
        // Flipped forces a negative x scale and Normal forces a positive one; Random is left
        // unchanged here. In play mode the size step has already reset x to positive.
        if (chestOrientation == Orientation.Flipped)
        {
            if (orientationScale.x > 0)
            {
                orientationScale.x *= -1;
                gameObject.transform.localScale = orientationScale;
            }
        }
        else if (chestOrientation == Orientation.Normal)
        {
            if (orientationScale.x < 0)
            {
                orientationScale.x *= -1;
                gameObject.transform.localScale = orientationScale;
            }
        }
        
        //collider radius
        if (chestType == ChestType.Bag)
        {
            interactableTriggerCollider.radius = bagInteractableTriggerRadius;
        }
        else
        {
            interactableTriggerCollider.radius = defaultInteractableTriggerRadius;
        }
    }

    public void PlayAppear(SoundData soundData = null, SoundData chimeData = null)
    {
        // Depends on chestBehaviour having been assigned by OnEnable.
        chestBehaviour.PlayAppear(soundData, chimeData);
    }

    /// <summary>
    /// Changes only the base level; the reward bonus is still added on read, and ChestBehaviour is
    /// not updated until OnEnable runs again.
    /// </summary>
    public void SetChestLevel(int level)
    {
        this.chestLevel = level;
    }

    /// <summary>
    /// Lazy iterator: the sprite renderers are gathered when enumeration starts, not when this
    /// method is called.
    /// </summary>
    public IEnumerable<SpriteRenderer> GetFlickerVisualTargets()
    {
        foreach (var sprite in chestVisualRoot.GetComponentsInChildren<SpriteRenderer>())
        {
            yield return sprite;
        }
    }

    public void RestoreFlicker()
    {
        // Resets only alpha to fully opaque and keeps each sprite's RGB tint.
        foreach (var sprite in chestVisualRoot.GetComponentsInChildren<SpriteRenderer>())
        {
            Color color = sprite.color;
            color.a = 1f;
            sprite.color = color;
        }
    }

    
    /// <summary>
    /// Bags scale by the enemy-drop multiplier and every other type by the chest-drop multiplier,
    /// rounded up. Level 10 with a multiplier of 1.25 gives 12.5, which displays as 13.
    /// </summary>
    public static string DisplayFormula(ChestType _chestType, int _itemLevel)
    {
        if (_chestType == ChestType.Bag)
        {
            return "Equipment Level: " + Mathf.CeilToInt(_itemLevel * AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.ItemDropFromEnemyMultiplier);
        }
        else
        {
            return "Equipment Level: " + Mathf.CeilToInt(_itemLevel * AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.ItemDropFromChestMultiplier);
        }
    }
}
