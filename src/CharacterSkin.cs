/*
 * Assigns sprite library assets to the character's body-part renderers from gender, player slot
 * and equipment, either from save data or from a live player entity. Each UpdateSkin pass first
 * resets the parts to the naked model, hides headgear and every weapon part, then applies worn
 * equipment, then the active weapon, then magic mirror items last so they override what came
 * before. The weapon step also rotates the matching sheathe and swaps the animator controller,
 * carrying parameters across. Awake must run first: it caches the default controller, flattens the
 * weapon lists and records sheathe rotations. UpdateMaterial separately swaps shared materials for
 * overworld or interior scenes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ProjectStar.Data;
using UnityEngine;
using UnityEngine.U2D.Animation;
using UnityEngine.Rendering.Universal;

/// <summary>
///Responsible for setting skins and provided sprite parts for the player
///All the libraries referenced in this class are overriden base libraries by the parent's SpriteSkin
///This script knows of all parts but the sprite skin on the parent entity knows only of 1 library and calls
///skin from whatever is on the parent;
/// </summary>
public class CharacterSkin : MonoBehaviour
{
    /// <summary>
    /// Head library for the naked model when the saved or entity gender is FEMALE; any other gender
    /// uses the male head.
    /// </summary>
    public SpriteLibraryAsset nakedModelHeadFemale;
    public SpriteLibraryAsset nakedModelHeadMale;
    /// <summary>
    /// Body library shared by both genders; it feeds the leg/tail, body, upper arm and lower arm
    /// parts.
    /// </summary>
    public SpriteLibraryAsset nakedModelBody;

    /// <summary>
    /// These two replace the gender-based head and the shared body whenever the player id is 1,
    /// regardless of gender.
    /// </summary>
    public SpriteLibraryAsset nakedModelP2Head;
    public SpriteLibraryAsset nakedModelP2Body;
    
    /// <summary>
    /// Must carry an ArtPrefabReference component, which UpdateMaterial reads for the front, back,
    /// shadow and VFX renderers.
    /// </summary>
    public GameObject characterModelRoot;
    public Animator animatorRef;

    /// <summary>
    /// Optional; when null, Awake collects no reflection renderers and UpdateMaterial skips that
    /// step.
    /// </summary>
    public GameObject catwaterReflection;

    //Part list
    //Eraser Man animation  spritesheet - Hand - has 2 hands thrown
    public List<SpriteLibrary> headParts = new List<SpriteLibrary>();

    //Eraser Man animation  spritesheet - Leg - has 2 parts : Leg and Tail
    public List<SpriteLibrary> legTailParts = new List<SpriteLibrary>();

    //Armors split into meshes : Helmat , Body etc.
    public List<SpriteLibrary> headGearParts = new List<SpriteLibrary>();
    public List<SpriteLibrary> bodyParts = new List<SpriteLibrary>();//Shared with upper arms
    public List<SpriteLibrary> upperArmParts = new List<SpriteLibrary>();
    /// <summary>
    /// Upper and lower arms take the same library as the body whenever body armour is applied.
    /// </summary>
    public List<SpriteLibrary> lowerArmParts = new List<SpriteLibrary>();
    /// <summary>
    /// No method here assigns or removes trinket parts.
    /// </summary>
    public List<SpriteLibrary> trinketParts = new List<SpriteLibrary>();

    //Weapons
    public List<SpriteLibrary> swordParts = new List<SpriteLibrary>();
    public List<SpriteLibrary> clawParts = new List<SpriteLibrary>();
    public List<SpriteLibrary> shieldParts = new List<SpriteLibrary>();
    public List<SpriteLibrary> wandParts = new List<SpriteLibrary>();
    /// <summary>
    /// All five weapon lists are copied into weaponParts in Awake, so they should be filled before
    /// Awake runs.
    /// </summary>
    public List<SpriteLibrary> gunsParts = new List<SpriteLibrary>();
    
    /// <summary>
    /// Returned by GetFiringPoint for the matching WeaponType; sword and claw have no entry.
    /// </summary>
    public FiringPoint wandFiringPoint;
    public FiringPoint gunFiringPoint;
    public FiringPoint shieldFiringPoint;
    public FiringPoint nakedRangedFiringPoint;
    /// <summary>
    /// Fallback returned for weapon types without a dedicated firing point; one instance per
    /// component.
    /// </summary>
    FiringPoint emptyFiringPoint = new FiringPoint();
    
    /// <summary>
    /// Controller the animator had at Awake; UpdateWeaponAnimatorOverride restores it when a weapon
    /// has no override controller.
    /// </summary>
    RuntimeAnimatorController defaultOverrideController;

    /// <summary>
    /// One entry per weapon type, linking its front and back sheathe transforms to the default
    /// rotations and the configured long-weapon rotations.
    /// </summary>
    [Serializable]
    public class SheatheInfo
    {
        public GameObject frontSheatheRoot;
        public GameObject backSheatheRoot;
        
        
        public WeaponType weaponType;

        /// <summary>
        /// Set only by CacheRotation; UseDefaultRotation and the long-rotation fallback depend on
        /// it having run.
        /// </summary>
        Quaternion originalFrontRot;
        Quaternion originalBackRot;
        
        Quaternion longFrontRot;
        Quaternion longBackRot;
        
        /// <summary>
        /// Records the sheathe roots' current local rotations as the defaults, then refreshes the
        /// long-weapon rotations from them. Both roots must be assigned.
        /// </summary>
        public void CacheRotation()
        {
            originalFrontRot = frontSheatheRoot.transform.localRotation;
            originalBackRot = backSheatheRoot.transform.localRotation;
            
            PopulateLongRotValues();
        }

        /// <summary>
        /// Long rotations start equal to the defaults and are replaced only when the config table
        /// has an entry for this weaponType. The first matching entry wins, and its Euler angles
        /// are in degrees, e.g. a frontRotation of (0, 0, 45) tilts the front sheathe 45 degrees
        /// about Z.
        /// </summary>
        public void PopulateLongRotValues()
        {
            longFrontRot = originalFrontRot;
            longBackRot = originalBackRot;
            
            var longEquipmentRotationOverrideTable = GameConfig.Instance.player.longEquipmentRotationOverrideTable;
            if (longEquipmentRotationOverrideTable != null)
            {
                var targetInfo = longEquipmentRotationOverrideTable.Find(item => item.weaponType == weaponType);
                if (targetInfo != null)
                {
                    longFrontRot = Quaternion.Euler(targetInfo.frontRotation);
                    longBackRot = Quaternion.Euler(targetInfo.backRotation);
                }
            }
        }
        
        
        /// <summary>
        /// Recomputes from config on every call, so changes to the override table take effect the
        /// next time a long weapon is equipped.
        /// </summary>
        public void UseLongWeaponRotation()
        {
            PopulateLongRotValues();
            frontSheatheRoot.transform.localRotation = longFrontRot;
            backSheatheRoot.transform.localRotation = longBackRot;
        }

        public void UseDefaultRotation()
        {
            frontSheatheRoot.transform.localRotation = originalFrontRot;
            backSheatheRoot.transform.localRotation = originalBackRot;
        }
    }

    /// <summary>
    /// Searched by weapon type in AdjustSheatheForLongWeapon; a type with no entry leaves every
    /// sheathe untouched.
    /// </summary>
    public List<SheatheInfo> sheatheInfoTable = new List<SheatheInfo>();
    
    
    //Link things up
    List<SpriteLibrary> weaponParts = new List<SpriteLibrary>();
    
    /// <summary>
    /// Reflection renderers cached once, including inactive ones, so UpdateMaterial can restyle
    /// them without searching again.
    /// </summary>
    List<SpriteRenderer> catWaterReflectionSpriteRenderers = new List<SpriteRenderer>();
    
    private void Awake()
    {
        // Must be read before any weapon override is assigned, otherwise the default could not be
        // restored later.
        defaultOverrideController = animatorRef.runtimeAnimatorController;
        
        // AddRange copies the current list entries, so parts added to the weapon lists after Awake
        // never reach weaponParts.
        weaponParts.AddRange(swordParts);
        weaponParts.AddRange(clawParts);
        weaponParts.AddRange(shieldParts);
        weaponParts.AddRange(wandParts);
        weaponParts.AddRange(gunsParts);
        
        CacheDefaultSheatheRotations();

        
            if (catwaterReflection != null)
            {
                catWaterReflectionSpriteRenderers.AddRange(catwaterReflection.GetComponentsInChildren<SpriteRenderer>(true));
            }
    }
    
    /// <summary>
    /// Public so the defaults can be re-captured if the sheathe transforms are moved to a new
    /// resting pose.
    /// </summary>
    public void CacheDefaultSheatheRotations()
    {
        sheatheInfoTable.ForEach(item =>
                                 {
                                     item.CacheRotation();
                                 });
    }
    
    /// <summary>
    /// Writes the animator's default values back to the properties it animates.
    /// </summary>
    public void ResetAnimator()
    {
        animatorRef.WriteDefaultValues();
    }
    
    /// <summary>
    /// Blacks out the equipped weapon renderers and fires the ChangeEquip trigger, doing nothing
    /// when there is no animator.
    /// </summary>
    public void PlayEquipAnimationPreview()
    {
        if (animatorRef)
        {
            if (TryGetComponent(out SpriteRendererTinter tinter))
            {
                foreach (var weaponRenderers in tinter.equippedWeaponRenderers)
                {
                    // Stops any running DOTween tween on the renderer first so it cannot overwrite
                    // the black colour that follows.
                    weaponRenderers.DOKill();
                    weaponRenderers.color = Color.black;
                }
            }
            
            // Clearing the trigger before setting it leaves exactly one pending ChangeEquip, even
            // if one was already queued.
            animatorRef.ResetTrigger(AnimatorHash.ChangeEquip);
            animatorRef.SetTrigger(AnimatorHash.ChangeEquip);
        }
    }

    /// <summary>
    /// Swaps the animator controller to the given override, or back to the default when it is null,
    /// without losing parameter values. Parameters are read into typed maps, the controller is
    /// assigned, and each value is written back. Current layer states are saved and replayed only
    /// when reverting to the default.
    /// </summary>
    private void UpdateWeaponAnimatorOverride(AnimatorOverrideController animatorOverrideController)
    { 
        // Sized to the layer count before the swap; stays unfilled when an override is given.
        AnimatorStateInfo[] currentStateInfo = new AnimatorStateInfo[animatorRef.layerCount];
        if (animatorOverrideController == null)
        {
            // Example: if layer 0 is in a state at normalized time 0.4, that state's hash and 0.4
            // are kept here for the replay after the swap.
            for (int i = 0; i < animatorRef.layerCount; i++)
            {
                currentStateInfo[i] = animatorRef.GetCurrentAnimatorStateInfo(i);
            }
        }
        
        var currIntMap = new Dictionary<string, int>();
        var currFloatMap = new Dictionary<string, float>();
        var currTriggerMap = new Dictionary<string, bool>();
        var currBoolMap = new Dictionary<string, bool>();
        
        // Assigning a new controller resets its parameters, so every value is captured first,
        // grouped by type so the matching setter can restore it.
        for (int paraIndex = 0; paraIndex < animatorRef.parameters.Length; paraIndex++)
        {
            AnimatorControllerParameter para = animatorRef.GetParameter(paraIndex);
            if (para.type == AnimatorControllerParameterType.Int)
            {
                currIntMap.Add(para.name, animatorRef.GetInteger(para.name));
            }
            else if (para.type == AnimatorControllerParameterType.Float)
            {
                currFloatMap.Add(para.name, animatorRef.GetFloat(para.name));
            }
            else if (para.type == AnimatorControllerParameterType.Trigger)
            {
                // Reading a trigger with GetBool reports whether it is currently pending; only
                // pending triggers are fired again below.
                currTriggerMap.Add(para.name, animatorRef.GetBool(para.name));
            }
            else if (para.type == AnimatorControllerParameterType.Bool)
            {
                currBoolMap.Add(para.name, animatorRef.GetBool(para.name));
            }
        }

        if (animatorOverrideController == null)
        {
            animatorRef.runtimeAnimatorController = defaultOverrideController;
        }
        else
        {
            animatorRef.runtimeAnimatorController = animatorOverrideController;
        }

        // Restoring by name fits any controller whose parameters keep the same names as the
        // current one.
        foreach (var kp in currIntMap)
        {
            animatorRef.SetInteger(kp.Key, kp.Value);
        }
        
        foreach (var kp in currFloatMap)
        {
            animatorRef.SetFloat(kp.Key, kp.Value);
        }
        
        foreach (var kp in currTriggerMap)
        {
            if (kp.Value)
            {
                animatorRef.SetTrigger(kp.Key);
            }
        }
        
        foreach (var kp in currBoolMap)
        {
            animatorRef.SetBool(kp.Key, kp.Value);
        }

        if (animatorOverrideController == null)
        {
            // The length check guards the replay if the new controller has more layers than were
            // captured before the swap.
            for (int ii = 0; ii < animatorRef.layerCount; ii++)
            {
                if (ii < currentStateInfo.Length)
                    animatorRef.Play(currentStateInfo[ii].fullPathHash, ii, currentStateInfo[ii].normalizedTime);
                    
            }
        
            // A zero-time update applies the replayed states right away, so the pose is correct in
            // this frame.
            animatorRef.Update(0f);
        }
    }

    /// <summary>
    /// Maps a weapon type to its firing point; every other type, including SWORD and CLAW, gets the
    /// shared empty instance.
    /// </summary>
    public FiringPoint GetFiringPoint(WeaponType weaponType)
    {
        switch (weaponType)
        {
            case WeaponType.NAKED_RANGED:
                return nakedRangedFiringPoint;
            
            case WeaponType.GUNS:
                return gunFiringPoint;

            case WeaponType.WANDS:
                return wandFiringPoint;

            case WeaponType.SHIELD:
                return shieldFiringPoint;
            
            default:
                return emptyFiringPoint;
        }
    }


    /// <summary>
    /// Picks environment and player materials, plus the reflection sprite, by whether the current
    /// scene is overworld. Nothing happens when no scene controller is set.
    /// </summary>
    public void UpdateMaterial()
    {
        var currentScene = Contexts.sharedInstance.world.sceneController.value;

        if (currentScene)
        {
            Material targetMaterial = currentScene.sceneData.isOverworld ? 
                GameConfig.Instance.globalVisualConfig.outdoor : GameConfig.Instance.globalVisualConfig.interior;

            Material targetPlayerMaterial = currentScene.sceneData.isOverworld ? 
                GameConfig.Instance.globalVisualConfig.playerOutdoor : GameConfig.Instance.globalVisualConfig.playerInterior;

            var sprite = currentScene.sceneData.isOverworld ? GameConfig.Instance.globalVisualConfig.reflectionOutdoor : GameConfig.Instance.globalVisualConfig.reflectionInterior;
            
           
            
            // Search includes inactive children, so renderers that are currently hidden also
            // receive the new material.
            var prefabReference = characterModelRoot.GetComponent<ArtPrefabReference>();
            var renderers = prefabReference.frontFacingSprites.GetComponentsInChildren<SpriteRenderer>(true);
            
            var renderers2 = prefabReference.backFacingSprites.GetComponentsInChildren<SpriteRenderer>(true);
            
            foreach (var spriteRenderer in renderers)
            {
                spriteRenderer.sharedMaterial = targetPlayerMaterial;
            }
            foreach (var spriteRenderer in renderers2)
            {
                spriteRenderer.sharedMaterial = targetPlayerMaterial;
            }
            
            // The shadow takes the player material, not the environment one.
            prefabReference.shadowRenderer.sharedMaterial = targetPlayerMaterial;


            foreach (var spriteRenderer in prefabReference.VFXSpawnPoint.GetComponentsInChildren<SpriteRenderer>(true))
            {
                spriteRenderer.sharedMaterial = targetPlayerMaterial;
            }
            
            // Reflection renderers get the environment material and the scene's reflection sprite,
            // not the player material.
            foreach (var spriteRenderer in catWaterReflectionSpriteRenderers)
            {
                spriteRenderer.sprite = sprite;
                spriteRenderer.sharedMaterial = targetMaterial;
            }
        }
    }
    


    /// <summary>
    /// Rebuilds the skin from save data for one player, whose id indexes equippedEquipmentData and
    /// keys the active weapon and mirror entries.
    /// </summary>
    public void UpdateSkin(int playerId, SaveGameData saveGameData)
    {
        SpriteLibraryAsset targetHeadAsset = saveGameData.savedGender == CharacterGender.FEMALE ? nakedModelHeadFemale : nakedModelHeadMale;

        SpriteLibraryAsset targetBodyAsset = nakedModelBody;
        
        if (playerId == 1)
        {
            targetHeadAsset = nakedModelP2Head;
            targetBodyAsset = nakedModelP2Body;
        }
        
        // Naked base first; headgear is filled with the head asset only briefly, since RemoveParts
        // clears it just below.
        SetSkin(headParts, targetHeadAsset);
        SetSkin(legTailParts, targetBodyAsset);
        SetSkin(headGearParts, targetHeadAsset);
        SetSkin(bodyParts, targetBodyAsset);
        SetSkin(upperArmParts, targetBodyAsset);
        SetSkin(lowerArmParts, targetBodyAsset);

        // Clears headgear and every weapon part, so only the equipment applied afterwards stays
        // visible.
        RemoveParts(headGearParts);
        RemoveParts(weaponParts);

        var allEquippedItems = saveGameData.savedEquipmentData.equippedEquipmentData[playerId];
        var equipmentSaveData = saveGameData.savedEquipmentData.equipmentSaveData;
        
        // Worked out before the equipment loop so regular headgear or body armour can be skipped
        // when a magic mirror item covers that slot.
        CheckMagicMirrorHeadBodyGearStatus(playerId, saveGameData, out var hasMagicMirrorHead, out var hasMagicMirrorBody);

        foreach (var itemGUID in allEquippedItems)
        {
            var equipment = EquipmentDatabase.Instance.GetEntry(itemGUID);

            int equipCurrentLevel = -1;
            equipmentSaveData.TryGetValue(itemGUID, out equipCurrentLevel);
            
            if (equipment.partType == EquipmentPartType.HEAD_GEAR)
            {
                if (!hasMagicMirrorHead)
                {
                    // Each head gear item replaces the previous one, so with several the last in
                    // the list wins.
                    SetSkin(headGearParts, equipment.GetSkinData(equipCurrentLevel).headSpriteLib);
                }
            }
            
            if (equipment.partType == EquipmentPartType.BODY)
            {
                if (!hasMagicMirrorBody)
                {
                    // One body library is written to the body, upper arm and lower arm parts to
                    // keep the torso and arms matching.
                    var targetLib = equipment.GetSkinData(equipCurrentLevel).bodySpriteLib;
                    SetSkin(bodyParts, targetLib);
                    SetSkin(upperArmParts, targetLib);
                    SetSkin(lowerArmParts, targetLib);
                }
            }
        }
        
        // Without an active weapon entry for this player, every weapon part stays hidden and the
        // animator controller is not changed.
        var savedWeaponGUIDParsed = saveGameData.savedEquipmentData.playersActiveWeaponSaveData.TryGetValue(playerId, out var savedWeaponGUID);
        if (savedWeaponGUIDParsed)
        {
            var savedWeaponItem = EquipmentDatabase.Instance.GetEntry(savedWeaponGUID);
         
            int savedWeaponCurrentLevel = -1;
            equipmentSaveData.TryGetValue(savedWeaponGUID, out savedWeaponCurrentLevel);
            
            SetWeaponSkinHelper(savedWeaponItem, savedWeaponCurrentLevel);
            // The weapon's override controller may be null, which reverts the animator to the
            // default controller.
            UpdateWeaponAnimatorOverride(savedWeaponItem.weaponConfig.animatorOverrideController);
        }
        
        // Mirror items go last so their skins overwrite the base and equipment skins. An entry
        // without a saved level is ignored.
        if (saveGameData.savedGameMagicMirrorEquipmentData != null
            && saveGameData.savedGameMagicMirrorEquipmentData.magicMirrorEquippedSaveData != null)
        {
            foreach (var magicMirrorEquipmentSaveData in saveGameData.savedGameMagicMirrorEquipmentData
                                                                     .magicMirrorEquippedSaveData)
            {
                if (magicMirrorEquipmentSaveData.playerID == playerId)
                {
                    int currentLevel = -1;
                    var guid = magicMirrorEquipmentSaveData.GUID;
                    var foundEquipmentCurrentLevel = equipmentSaveData.TryGetValue(guid, out currentLevel);
                    if (foundEquipmentCurrentLevel)
                    {
                        var entry = EquipmentDatabase.Instance.GetEntry(guid);

                        if (entry.partType == EquipmentPartType.HEAD_GEAR)
                        {
                            SetSkin(headGearParts, entry.GetSkinData(currentLevel).headSpriteLib);
                        }

                        if (entry.partType == EquipmentPartType.BODY)
                        {
                            var targetLib = entry.GetSkinData(currentLevel).bodySpriteLib;
                            SetSkin(bodyParts, targetLib);
                            SetSkin(upperArmParts, targetLib);
                            SetSkin(lowerArmParts, targetLib);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Reports which slots the player's magic mirror items occupy. An entry counts only when its
    /// GUID has a saved level, the same test UpdateSkin uses before applying it.
    /// </summary>
    void CheckMagicMirrorHeadBodyGearStatus(int playerId, SaveGameData saveGameData, 
        out bool hasMagicMirrorHead, out bool hasMagicMirrorBody)
    {
        hasMagicMirrorHead = false;
        hasMagicMirrorBody = false;
        
        var equipmentSaveData = saveGameData.savedEquipmentData.equipmentSaveData;
        
        if (saveGameData.savedGameMagicMirrorEquipmentData != null
            && saveGameData.savedGameMagicMirrorEquipmentData.magicMirrorEquippedSaveData != null)
        {
            foreach (var magicMirrorEquipmentSaveData in saveGameData.savedGameMagicMirrorEquipmentData
                                                                     .magicMirrorEquippedSaveData)
            {
                if (magicMirrorEquipmentSaveData.playerID == playerId)
                {
                    int currentLevel = -1;
                    var guid = magicMirrorEquipmentSaveData.GUID;
                    var foundEquipmentCurrentLevel = equipmentSaveData.TryGetValue(guid, out currentLevel);
                    if (foundEquipmentCurrentLevel)
                    {
                        var entry = EquipmentDatabase.Instance.GetEntry(guid);

                        if (!hasMagicMirrorHead && entry.partType == EquipmentPartType.HEAD_GEAR)
                        {
                            hasMagicMirrorHead = true;
                        }

                        if (!hasMagicMirrorBody && entry.partType == EquipmentPartType.BODY)
                        {
                            hasMagicMirrorBody = true;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the skin from a live entity in the same order as the save-data overload, but
    /// returns at once when the game is over.
    /// </summary>
    public void UpdateSkin(GameEntity playerEntity)
    {
        if (Contexts.sharedInstance.framework.isGameOver)
            return;
        
        var targetHeadAsset = playerEntity.characterGender.value == CharacterGender.FEMALE ? 
            nakedModelHeadFemale : nakedModelHeadMale;
        
        var targetBodyAsset = nakedModelBody;

        if (playerEntity.playerId.value == 1)
        {
            targetHeadAsset = nakedModelP2Head;
            targetBodyAsset = nakedModelP2Body;
        }
        
        //Set naked Race model
        SetSkin(headParts, targetHeadAsset);
        SetSkin(legTailParts, targetBodyAsset);
        SetSkin(headGearParts, targetHeadAsset);
        SetSkin(bodyParts, targetBodyAsset);
        SetSkin(upperArmParts, targetBodyAsset);
        SetSkin(lowerArmParts, targetBodyAsset);

        RemoveParts(headGearParts);
        RemoveParts(weaponParts);

        // Unlike the save-data overload, regular headgear and body armour are always applied here;
        // the mirror loop below then overwrites them.
        foreach (var equippedItem in playerEntity.equippedItems.value.GetEquipmentList())
        {
            if (equippedItem.itemData.partType == EquipmentPartType.HEAD_GEAR)
            {
                SetSkin(headGearParts, equippedItem.itemData.GetSkinData(equippedItem.level.currValue).headSpriteLib);
            }

            if (equippedItem.itemData.partType == EquipmentPartType.BODY)
            {
                var targetLib = equippedItem.itemData.GetSkinData(equippedItem.level.currValue).bodySpriteLib;
                SetSkin(bodyParts, targetLib);
                SetSkin(upperArmParts, targetLib);
                SetSkin(lowerArmParts, targetLib);
            }

            // The active weapon is looked up for each item; only the item that is both a weapon
            // and that exact active instance sets the weapon skin and controller.
            playerEntity.equippedItems.value.GetActiveWeapon(out var activeWeapon);
            if (equippedItem.itemData.IsWeapon() && equippedItem == activeWeapon)
            {
                SetWeaponSkinHelper(equippedItem.itemData, equippedItem.level.currValue);
                UpdateWeaponAnimatorOverride(activeWeapon.itemData.weaponConfig.animatorOverrideController);
            }
        }
        
        
        // Mirror items are applied whatever their saved level, using each item's own current
        // level.
        foreach (var magicMirrorEquipped in playerEntity.magicMirrorEquippedItems.value.GetContent())
        {
            if (magicMirrorEquipped.itemData.partType == EquipmentPartType.HEAD_GEAR)
            {
                SetSkin(headGearParts, magicMirrorEquipped.itemData.GetSkinData(magicMirrorEquipped.level.currValue).headSpriteLib);
            }

            if (magicMirrorEquipped.itemData.partType == EquipmentPartType.BODY)
            {
                var targetLib = magicMirrorEquipped.itemData.GetSkinData(magicMirrorEquipped.level.currValue).bodySpriteLib;
                SetSkin(bodyParts, targetLib);
                SetSkin(upperArmParts, targetLib);
                SetSkin(lowerArmParts, targetLib);
            }
        }
    }

    /// <summary>
    /// Reads the weapon library for the given level, sets the sheathe rotation, then shows the
    /// weapon list that matches its type. Other weapon types leave all weapon parts hidden.
    /// </summary>
    void SetWeaponSkinHelper(EquipmentItemData itemData, int itemLevel)
    {
        var targetWeaponLib = itemData.GetSkinData(itemLevel).weaponSpriteLib;
        
        // Runs before the switch, so sheathe rotation is updated even for weapon types without a
        // part list here.
        AdjustSheatheForLongWeapon(itemData);
        
        switch (itemData.weaponType)
        {
            case WeaponType.SWORD:
                SetSkin(swordParts, targetWeaponLib);
                break;

            case WeaponType.CLAW:
                SetSkin(clawParts, targetWeaponLib);
                break;

            case WeaponType.SHIELD:
                SetSkin(shieldParts, targetWeaponLib);
                break;

            case WeaponType.WANDS:
                SetSkin(wandParts, targetWeaponLib);
                break;
            
            case WeaponType.GUNS:
                SetSkin(gunsParts, targetWeaponLib);
                break;
        }
    }

    /// <summary>
    /// Picks the long or default sheathe rotation for the first table entry matching the weapon
    /// type; a type with no entry changes nothing.
    /// </summary>
    void AdjustSheatheForLongWeapon(EquipmentItemData itemData)
    {
        var foundInfo = sheatheInfoTable.Find(item => item.weaponType == itemData.weaponType);
        if (foundInfo != null)
        {
            if (itemData.isLongWeapon)
            {
                foundInfo.UseLongWeaponRotation();
            }
            else
            {
                foundInfo.UseDefaultRotation();
            }
        }
        
    }

    /// <summary>
    /// Leaves each part with no library and inactive; SetSkin later brings back only the parts it
    /// is given.
    /// </summary>
    void RemoveParts(IEnumerable<SpriteLibrary> targetParts)
    {
        foreach (var part in targetParts)
        {
            part.spriteLibraryAsset = default(SpriteLibraryAsset);
            part.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// A null asset leaves a part inactive, so equipment without a library for a slot hides that
    /// slot.
    /// </summary>
    void SetSkin(IEnumerable<SpriteLibrary> targetLibs, SpriteLibraryAsset targetAsset)
    {
        foreach (var targetLib in targetLibs)
        {
            targetLib.spriteLibraryAsset = targetAsset;
            // Resolvers are refreshed after every asset change so they show sprites from the new
            // library.
            targetLib.RefreshSpriteResolvers();
            targetLib.gameObject.SetActive(targetAsset!=null);
        }
    }
}
