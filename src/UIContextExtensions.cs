/*
 * Extension methods that drive the game's UI through Entitas entities and panel objects.
 * Per-player button selection and confirm state is kept as at most one entity per player ID; later
 * calls replace its component in place, and clearing only flags entities with isDestroyed. Award,
 * title and message panels are filled with translated text, passed to panel singletons on the GUI
 * context and often paired with a sound. World dialogue, splash and emoji panels are spawned by
 * name from GameObjectManager. A speaker's current speech panel is stored on a game entity holding
 * a DialogueSpeaker component, which UpdateActiveSpeakers creates on first contact, so later
 * dialogue calls treat that speaker as busy until ClearSpeakerSpeechPanel removes the entity.
 */
using BehaviorDesigner.Runtime;
using Cinemachine;
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using PrimeTween;
using ProjectStar;
using ProjectStar.Data;
using ProjectStar.Localization;
using Rewired;
using Sigtrap.Relays;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Localization;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class UIContextExtensions
{    
    /// <summary>
    /// Records which button a player confirmed. Negative IDs are ignored. In single-player
    /// interaction mode every ID folds into 0, so input from any player overwrites the same entity.
    /// The lookup by player ID means a new entity is created only the first time, and each later
    /// call replaces that entity's component.
    /// </summary>
    public static void UpdatePlayerUIButtonSelectionConfirm(this GUIContext gUIContext, int playerID, UIButton targetBtn = null, bool isMouseInput = false, bool denied = false)
    {
        if(playerID < 0)
        {
            return;
        }

        if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode)
            playerID = 0;

        GUIEntity entity = gUIContext.GetEntityWithPlayerUIButtonSelectConfirm(playerID);
        if (entity == null)
        {
            gUIContext.CreateEntity().ReplacePlayerUIButtonSelectConfirm(playerID, targetBtn, isMouseInput, denied);
        }
        else
        {
            entity.ReplacePlayerUIButtonSelectConfirm(playerID, targetBtn, isMouseInput, denied);
        }
    }

    /// <summary>
    /// Only flags the matching entities with isDestroyed, so they stay in the group while the loop
    /// runs. A null targetBtn matches every confirm entity whose button is also null.
    /// </summary>
    public static void RemovePlayerUIButtonSelectionConfirm(this GUIContext gUIContext, UIButton targetBtn)
    {
        var playerUIBtn = gUIContext.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm);
        foreach (var item in playerUIBtn)
        {
            if (item.playerUIButtonSelectConfirm.button == targetBtn)
            {
                item.isDestroyed = true;
            }
        }
    }

    /// <summary>
    /// Same flow as the confirm method, but for the selection component: negative IDs are skipped
    /// and single-player mode maps every player to ID 0.
    /// </summary>
    public static void UpdatePlayerUIButtonSelections(this GUIContext gUIContext, int playerID, UIButton targetBtn = null, bool isMouseInput = false)
    {
        if (playerID < 0)
            return;

        if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode)
            playerID = 0;

        GUIEntity entity = gUIContext.GetEntityWithPlayerUIButtonSelection(playerID);
        if (entity == null)
        {
            gUIContext.CreateEntity().ReplacePlayerUIButtonSelection(playerID, targetBtn, isMouseInput);
        }
        else
        {
            entity.ReplacePlayerUIButtonSelection(playerID, targetBtn, isMouseInput);
        }
    }

    /// <summary>
    /// Removes both selection and confirm state for all players. The selection button is nulled
    /// before flagging, so anything that reads the entity before it is gone sees no button.
    /// </summary>
    public static void ClearAllPlayerUIButtonSelections(this GUIContext gUIContext)
    {
        var playerUIBtns = gUIContext.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        foreach (var item in playerUIBtns)
        {
            item.playerUIButtonSelection.button = null;
            item.isDestroyed = true;
        }
        var playerUIConfirmBtns = gUIContext.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm);
        foreach (var item in playerUIConfirmBtns)
        {
            item.isDestroyed = true;
        }
    }

    /// <summary>
    /// Chests without a unique name show nothing and play no sound. When the term has no
    /// translation, the raw unique name is used as the title.
    /// </summary>
    public static void ShowChestTitleUIPanel(this GUIContext gUIContext, ChestID chestID, Action callback = null)
    {
        if (string.IsNullOrEmpty(chestID.uniqueChestName))
        {
            return;
        }

        ChestTitleInfo uiInfo = new ChestTitleInfo()
        {
            chestTitle = chestID.uniqueChestNameTerm.TranslateOrDefault(chestID.uniqueChestName),
        };
        gUIContext.chestTitlePanel.value.Show(uiInfo, callback);
        Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.uniqueChestPlundered);
    }

    /// <summary>
    /// The description and itemName blocks are nested object initializers: they set content on the
    /// Line objects that QuestItemUIInfo already holds, rather than creating new ones, so those
    /// members must not be null.
    /// </summary>
    public  static void ShowQuestItemAwardUIPanel(this GUIContext gUIContext, QuestItem questItem, Action completionCallback = null)
    {
        QuestItemUIInfo uiInfo = new QuestItemUIInfo()
        {
            description =
            {
                content = questItem.descriptionTerm.TranslateOrDefault(questItem.description),
            },
            itemName =
            {
                content = questItem.questItemNameTerm.TranslateOrDefault(questItem.questItemName),
            },
            displaySprite = questItem.UISprite,
            customChimeSFX = questItem.customChime,
        };
        gUIContext.questItemAwardPanel.value.Show(uiInfo, completionCallback);
    }    

    /// <summary>
    /// Uses the spell-upgrade confirmation sound to override the level roll-up sound. The info is
    /// built before the null check, which is possible because PopulateEquipmentAwardUIInfo accepts
    /// a null spell.
    /// </summary>
    public static void ShowSpellAwardedUIPanel(this GUIContext gUIContext, SpellConfigBase item,
        int itemPrevLevel, int itemNewLevel, Action completionCallback = null)
    {
        SoundData overrideLevelRollupSFX = GameConfig.Instance.audioConfig.spellUpgradeConfirmation;
        EquipmentAwardUIInfo uiInfo = PopulateEquipmentAwardUIInfo(null, item, itemPrevLevel, itemNewLevel, completionCallback, overrideLevelRollupSFX);
        // A spell at level 0, or a missing spell, shows no panel and plays no sound, but the
        // caller's callback still runs at once so a waiting flow can continue.
        if (itemNewLevel == 0 || item == null)
        {
            completionCallback?.Invoke();
            return;
        }

        Contexts.sharedInstance.gUI.equipmentAwardPanel.value.Show(uiInfo, () => { completionCallback?.Invoke(); });

        Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.getItem);
    }

    /// <summary>
    /// Always shows the level-1 description and sets no level values or roll-up sound override.
    /// Unlike the spell path, it has no early exit.
    /// </summary>
    public static void ShowShipBlueprintAwardedUIPanel(this GUIContext gUIContext, ShipBlueprintItemData item, Action completionCallback)
    {
        EquipmentAwardUIInfo uiInfo = PopulateShipBlueprintAwardUIInfo(item, completionCallback);
        Contexts.sharedInstance.gUI.equipmentAwardPanel.value.Show(uiInfo, () => { completionCallback?.Invoke(); });

        Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.getItem);
    }

    /// <summary>
    /// Same as the spell path but with the equipment-upgrade roll-up sound, and with no early exit
    /// for level 0.
    /// </summary>
    public static void ShowEquipmentAwardedUIPanel(this GUIContext gUIContext, EquipmentItemData item,
        int itemPrevLevel, int itemNewLevel, Action completionCallback = null)
    {
        SoundData overrideLevelRollupSFX = GameConfig.Instance.audioConfig.equipmentUpgradeConfirmation;
        EquipmentAwardUIInfo uiInfo = PopulateEquipmentAwardUIInfo(item, null, itemPrevLevel, itemNewLevel, completionCallback, overrideLevelRollupSFX);        
        Contexts.sharedInstance.gUI.equipmentAwardPanel.value.Show(uiInfo, () => { completionCallback?.Invoke(); });

        Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.getItem);
    }

    /// <summary>
    /// Fills the same EquipmentAwardUIInfo that the equipment panel uses. targetSpellConfig is left
    /// null, so the info only points at the blueprint item data.
    /// </summary>
    static EquipmentAwardUIInfo PopulateShipBlueprintAwardUIInfo(ShipBlueprintItemData itemData, Action completionCallback)
    {
        EquipmentAwardUIInfo uiInfo = new EquipmentAwardUIInfo();

        //Name
        uiInfo.name = new Line();
        uiInfo.name.content = itemData.itemNameTerm.TranslateOrDefault(itemData.itemName);

        //Image
        uiInfo.displaySprite = itemData.icon;

        //Passive Ability Description
        uiInfo.passiveAbilityDescription = new Line();
        int impact;
        // GetDescription returns a term/default pair plus an impact value. The translated text is
        // then used as a format string with impact as {0}. For example, "Hull +{0}" with impact 5
        // becomes "Hull +5". A stray brace in the translation makes string.Format throw a
        // FormatException.
        var (itemDescriptionTerm, itemDescriptionDefault) = itemData.GetDescription(1, out impact);
        uiInfo.passiveAbilityDescription.content = itemDescriptionTerm.TranslateOrDefault(itemDescriptionDefault);
        uiInfo.passiveAbilityDescription.content = string.Format(uiInfo.passiveAbilityDescription.content, impact);
        uiInfo.passiveAbilityDescription.content = InsertSpriteSheetStatsIconColor(uiInfo.passiveAbilityDescription.content);
        uiInfo.targetEquipmentItemData = itemData;
        uiInfo.targetSpellConfig = null;

        return uiInfo;
    }

    /// <summary>
    /// Equipment data takes precedence: the spell branch runs only when equipmentItemData is null.
    /// In the spell branch, the name, sprite and description come from the config at the new level.
    /// If that level has no config, name content and sprite stay unset and the description stays
    /// null.
    /// </summary>
    static EquipmentAwardUIInfo PopulateEquipmentAwardUIInfo(EquipmentItemData equipmentItemData, SpellConfigBase spellConfig,
        int itemPrevLevel, int itemNewLevel, Action completionCallback, SoundData overrideLevelRollupSound = null)
    {
        EquipmentAwardUIInfo uiInfo = new EquipmentAwardUIInfo();

        //Name and Image
        uiInfo.name = new Line();
        SpellLevelConfigBase spellLevelConfig = null;
        if (equipmentItemData != null)
        {
            uiInfo.name.content = equipmentItemData.itemNameTerm.TranslateOrDefault(equipmentItemData.itemName);
            uiInfo.displaySprite = equipmentItemData.GetUIIconSprite(itemNewLevel);
        }
        else if (spellConfig != null)
        {
            spellLevelConfig = spellConfig.GetConfigAtLevel(itemNewLevel);
            if (spellLevelConfig != null)
            {
                uiInfo.name.content = spellLevelConfig.spellNameTerm.TranslateOrDefault(spellLevelConfig.spellName);
                uiInfo.displaySprite = spellLevelConfig.UISprite;
            }
        }

        //Level Header
        uiInfo.levelHeader = new Line();
        uiInfo.levelHeader.content = ScriptLocalizedTerms.LEVEL.TranslateOrDefault("Level");

        //Passive Ability Description
        uiInfo.passiveAbilityDescription = new Line();
        // Both checks use Unity's object-to-bool conversion, so a destroyed asset counts as
        // absent, just like null.
        if (equipmentItemData)
        {
            int impact;
            var (itemDescriptionTerm, itemDescriptionDefault) = equipmentItemData.GetDescription(itemNewLevel, out impact);
            uiInfo.passiveAbilityDescription.content = itemDescriptionTerm.TranslateOrDefault(itemDescriptionDefault);
            uiInfo.passiveAbilityDescription.content = string.Format(uiInfo.passiveAbilityDescription.content, impact);
        }
        else if (spellConfig && spellLevelConfig)
        {
            uiInfo.passiveAbilityDescription.content = spellLevelConfig.spellDescriptionTerm.TranslateOrDefault(spellLevelConfig.spellDescription);
        }
        // Guarded because InsertSpriteSheetStatsIconColor calls IndexOf on its input, which would
        // throw on the null left when neither branch set a description.
        if (uiInfo.passiveAbilityDescription.content != null)
            uiInfo.passiveAbilityDescription.content = InsertSpriteSheetStatsIconColor(uiInfo.passiveAbilityDescription.content);
        // Both the previous and the new level are stored so the panel can roll the level display
        // up from one to the other.
        uiInfo.currLevel = itemPrevLevel;
        uiInfo.newLevel = itemNewLevel;
        uiInfo.targetEquipmentItemData = equipmentItemData;
        uiInfo.targetSpellConfig = spellConfig;
        uiInfo.overrideLevelRollupSound = overrideLevelRollupSound;

        return uiInfo;
    }

    /// <summary>
    /// Fixed panels must already have an entity registered for their type. A missing one throws
    /// instead of silently showing nothing.
    /// </summary>
    public static void ShowFixedDataUIPanel(this GUIContext gUIContext, UIPanelFixedType panelType, Action completionCallback)
    {
        GUIEntity e = gUIContext.GetEntityWithUIPanelFixed(panelType);
        if (e == null)
        {
            throw new Exception(panelType.ToString() + " Entity not created");
        }

        e.uIPanelFixed.panel.Show(completionCallback);
    }

    /// <summary>
    /// UpdateActiveSpeakers decides between two cases. A busy speaker (one that already has a live
    /// DialogueSpeaker entity) drops a non-interrupting message. An interrupting message either
    /// overwrites the pending message of an existing queue entity, without passing on its
    /// completion callback, or starts a new queue entity bound to the panel now showing. A speaker
    /// that is not busy gets a new panel. A speakerGO without any IDialogueSpeaker never counts as
    /// busy.
    /// </summary>
    public static void ShowWorldDialogue(this GUIContext gUIContext, DialogueInfo dialogueInfo, Action completionCallback, bool interrupting)
    {
        bool speakerExists;
        GameEntity existingSpeakerEntity;
        UpdateActiveSpeakers(dialogueInfo.speakerGO, out speakerExists, out existingSpeakerEntity);

        if (speakerExists == true)
        {
            if(interrupting == true)
            {
                //Check if a queued msg entity exists under speakerGO
                var queuedMsg = Contexts.sharedInstance.gUI.GetEntityWithWorldDialogueMessageQueue(existingSpeakerEntity);
                if (queuedMsg != null && queuedMsg.isDestroyed == false)
                {
                    //DO NOT REQUEUE since current queued msg causes the imposed msg to repeat forever.
                    queuedMsg.worldDialogueMessageQueue.nextMessage = dialogueInfo;
                }
                else
                {
                    var existingPanel = existingSpeakerEntity.dialogueSpeaker.speechPanel;
                    // If the cached panel is null or is not a WorldDialoguePanel, no queue is
                    // created and the interrupting message is dropped.
                    if (existingPanel != null && existingPanel is WorldDialoguePanel)
                    {
                        Contexts.sharedInstance.gUI.CreateEntity().AddWorldDialogueMessageQueue(existingSpeakerEntity,
                            existingPanel as WorldDialoguePanel, dialogueInfo, completionCallback);
                    }                    
                }
            }
            
            return;
        }


        SpawnWorldDialoguePanelHelper(gUIContext, dialogueInfo, completionCallback);
    }

    /// <summary>
    /// An empty message returns null and spawns nothing. On success, the method returns the
    /// GUIEntity linked to the spawned object, so the caller can track or hide a splash set to
    /// showForever. It also returns null if spawning fails or the object has no
    /// WorldUITextSplashPanel.
    /// </summary>
    public static GUIEntity ShowUITextSplashPanel(this GUIContext gUIContext, GameObject speakerGO, string message, string messageTerm, 
        bool showForever = false, float duration = 1.0f, float attachedHeight = 0.35f, Action completionCallback = null)
    {
        if(string.IsNullOrEmpty(message))
            return null;

        GameObject uiSplashPanelGO = GameObjectManager.Instance.Spawn("WorldUITextSplashPanel", true);
        if(uiSplashPanelGO != null)
        {
            if(uiSplashPanelGO.TryGetComponent(out WorldUITextSplashPanel textSplashPanel))
            {
                textSplashPanel.introDuration = 0.22f;
                textSplashPanel.outroDuration = 0.22f;

                TextSplashInfo uiInfo = new TextSplashInfo();
                uiInfo.SetSpeaker(speakerGO);
                uiInfo.attachedHeight = attachedHeight;
                uiInfo.displayMessage = new Line()
                {
                    duration = duration,
                    content = message,
                    translateID = messageTerm,
                };
                uiInfo.showForever = showForever;
                textSplashPanel.Show(uiInfo, completionCallback);
                // The as cast yields null when the linked entity is not a GUIEntity, so callers
                // must handle a null result even after a successful spawn.
                var worldUIEntity = uiSplashPanelGO.GetEntityLink().entity as GUIEntity;
                return worldUIEntity;
            }
        }

        return null;
    }

    /// <summary>
    /// Spawns one level-up splash per player entity, each attached above that player's transform.
    /// The message is translated once before the loop, with an empty default, and the same
    /// completionCallback is passed to every panel.
    /// </summary>
    public static void ShowAllPlayersWorldUILevelUpSplashPanel(this GUIContext gUIContext, Action completionCallback = null)
    {
        float duration = 1.38f;
        float attachedHeight = 0.72f;

        var playerEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        string levelUpMsg = ScriptLocalizedTerms.LEVELUP.TranslateOrDefault("");
        foreach(var targetPlayer in playerEntities)
        {
            GameObject uiSplashPanelGO = GameObjectManager.Instance.Spawn("WorldUILevelUpSplashPanel", true);
            if (uiSplashPanelGO != null)
            {
                if (uiSplashPanelGO.TryGetComponent(out WorldUITextSplashPanel textSplashPanel))
                {
                    textSplashPanel.introDuration = 0.32f;
                    textSplashPanel.outroDuration = 0.32f;

                    var guiEntity = uiSplashPanelGO.GetEntityLink().entity as GUIEntity;
                    // Marks the linked entity as a level-up splash. This dereferences the cast
                    // result directly, so the spawned object must be linked to a GUIEntity.
                    guiEntity.isLevelUpWorldUISplash = true;

                    Transform targetHead = targetPlayer.transform.value;

                    TextSplashInfo uiInfo = new TextSplashInfo();
                    uiInfo.SetSpeaker(targetHead.gameObject);
                    uiInfo.attachedHeight = attachedHeight;
                    uiInfo.displayMessage = new Line()
                    {
                        duration = duration,
                        content = levelUpMsg,
                        translateID = "",
                    };
                    uiInfo.showForever = false;
                    textSplashPanel.Show(uiInfo, completionCallback);
                }
            }
        }
    }

    /// <summary>
    /// Targets one player by ID and attaches the emoji at the height set in UIInfoConfig. An
    /// unknown player ID shows nothing, and the callback is not invoked.
    /// </summary>
    public static void ShowEmojiPanel(this GUIContext gUIContext, EmojiIconType iconType, int targetPlayerID, Action completionCallback)
    {
        if (iconType == EmojiIconType.None)
            return;

        EmojiInfo worldEmojiInfo = new EmojiInfo();
        worldEmojiInfo.iconType = iconType;
        var targetPlayer = Contexts.sharedInstance.game.GetEntityWithPlayerId(targetPlayerID);
        if (targetPlayer != null)
        {
            Transform targetHead = targetPlayer.transform.value;
            worldEmojiInfo.SetSpeaker(targetHead.gameObject);
            float attachedHeight = GameConfig.Instance.UIInfoConfig.playerAttachedEmojiHeight;
            worldEmojiInfo.attachedHeight = attachedHeight;
            ShowEmojiPanel(gUIContext, worldEmojiInfo, completionCallback);
        }
    }

    /// <summary>
    /// With showOnAllPlayers, each player goes through the per-player overload, which builds its
    /// own info. Otherwise the emoji is shown with no speaker set.
    /// </summary>
    public static void ShowEmojiPanel(this GUIContext gUIContext, EmojiIconType iconType, bool showOnAllPlayers, Action completionCallback)
    {
        if (iconType == EmojiIconType.None)
            return;

        if (showOnAllPlayers)
        {
            EmojiInfo emojiInfo = new EmojiInfo();
            emojiInfo.iconType = iconType;

            var playerEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
            foreach (var targetPlayer in playerEntities)
            {
                ShowEmojiPanel(gUIContext, iconType, targetPlayer.playerId.value, completionCallback);
            }
        }
        else
        {
            EmojiInfo emojiInfo = new EmojiInfo();
            emojiInfo.iconType = iconType;

            ShowEmojiPanel(gUIContext, emojiInfo, completionCallback);
        }
    }

    /// <summary>
    /// Keeps at most one emoji per speaker. If a showing emoji panel already belongs to the same
    /// speaker, it is force-completed and the new emoji is spawned from its completion callback,
    /// and the loop stops at the first match. Because a null currSpeaker never matches, emojis with
    /// no speaker are never replaced and can stack.
    /// </summary>
    public static void ShowEmojiPanel(this GUIContext gUIContext, EmojiInfo emojiInfo, Action completionCallback)
    {
        bool isEmojiAlreadyShowing = false;
        var emojiPanels = Contexts.sharedInstance.gUI.GetEntitiesWithUIPanelDisplayStatus(true);
        foreach (var emojiPanel in emojiPanels)
        {
            if (emojiPanel.hasWorldEmojiPanel)
            {
                var worldEmojiPanel = emojiPanel.worldEmojiPanel.value;
                var currSpeaker = worldEmojiPanel.GetCurrSpeaker();
                if (currSpeaker != null && currSpeaker == emojiInfo.speakerGO)
                {
                    isEmojiAlreadyShowing = true;
                    worldEmojiPanel.ForceCompletePresentation(true, () => { ShowEmojiPanelHelper(emojiInfo, completionCallback); });
                    break;
                }
            }
        }

        if(!isEmojiAlreadyShowing)
        {
            ShowEmojiPanelHelper(emojiInfo, completionCallback);
        }
    }

    /// <summary>
    /// If spawning fails or the object lacks WorldEmojiPanel, nothing is shown and the callback
    /// never runs.
    /// </summary>
    static void ShowEmojiPanelHelper(EmojiInfo emojiInfo, Action completionCallback)
    {
        GameObject dialoguePanelGO = GameObjectManager.Instance.Spawn("WorldEmojiPanel", true);
        if (dialoguePanelGO != null)
        {
            if (dialoguePanelGO.TryGetComponent(out WorldEmojiPanel emojiPresentationObj))
            {
                emojiPresentationObj.Show(emojiInfo, completionCallback);
            }
        }
    }

    /// <summary>
    /// The panel is cached on the speaker's entity before Show, so a ShowWorldDialogue call made
    /// right afterwards finds it and can queue an interrupting message onto it.
    /// </summary>
    public static void SpawnWorldDialoguePanelHelper(this GUIContext gUIContext, DialogueInfo dialogueInfo, Action completionCallback)
    {
        GameObject dialoguePanelGO = GameObjectManager.Instance.Spawn("WorldDialoguePanel", true);
        if (dialoguePanelGO != null)
        {
            if (dialoguePanelGO.TryGetComponent(out WorldDialoguePanel dialoguePresentationObj))
            {
                CacheSpeakerSpeechUIPanel(dialogueInfo.speakerGO, dialoguePresentationObj);
                dialoguePresentationObj.Show(dialogueInfo, completionCallback);
            }
        }
    }

    /// <summary>
    /// Forwards the reaction list, probability and interrupting flag from info, and always targets
    /// the shared GUI context.
    /// </summary>
    public static void ShowWorldDialogueRandom(this GUIContext gUIContext, ReactDialogueInfo info, GameObject speaker, float attachedHeight = 1.0f, Action completionCallback = null)
    {
        Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(info.possibleReactions, info.probability, speaker, attachedHeight, completionCallback, info.interrupting);
    }

    /// <summary>
    /// Example: with chance 0.3, a roll of 0.5 exits and a roll of 0.2 continues. Random.Range(0f,
    /// 1f) can return both ends, so a chance of 1 always passes. The int overload excludes its
    /// maximum, so the index runs from 0 to Count - 1. An empty table gives Range(0, 0) = 0, which
    /// the bounds check rejects. The picked line goes into slot 0 of the content table and then
    /// through ShowWorldDialogue, so the busy-speaker rules apply.
    /// </summary>
    public static void ShowWorldDialogueRandom(this GUIContext gUIContext, List<Line> contentTable, float chance, GameObject speaker, float attachedHeight = 1.0f, Action completionCallback = null, bool interrupting = false)
    {
        if (speaker == null)
            return;

        float randVal = UnityEngine.Random.Range(0f, 1f);
        if (randVal > chance)
            return;

        int randomContentIndex = UnityEngine.Random.Range(0, contentTable.Count);
        if (randomContentIndex >= 0 && randomContentIndex < contentTable.Count)
        {
            Line newContent = contentTable[randomContentIndex];
            if (newContent != null)
            {
                DialogueInfo dialogueInfo = new DialogueInfo();
                dialogueInfo.contentTable.SetValue(newContent, 0);
                dialogueInfo.SetSpeaker(speaker);
                dialogueInfo.attachedHeight = attachedHeight;
                Contexts.sharedInstance.gUI.ShowWorldDialogue(dialogueInfo, completionCallback, interrupting);
            }
        }
    }

    /// <summary>
    /// Uses only the first IDialogueSpeaker in speakerGO or its children. If no DialogueSpeaker
    /// entity exists for it yet, nothing is stored. In the dialogue paths shown here,
    /// UpdateActiveSpeakers has already created that entity.
    /// </summary>
    public static void CacheSpeakerSpeechUIPanel(GameObject speakerGO, UIPanelBase targetPanel)
    {
        IDialogueSpeaker speaker = speakerGO.GetComponentInChildren<IDialogueSpeaker>();
        if(speaker != null)
        {
            var spawnLocName = Contexts.sharedInstance.game.GetEntityWithDialogueSpeaker(speaker);
            if (spawnLocName != null)
                spawnLocName.dialogueSpeaker.speechPanel = targetPanel;
        }
    }

    /// <summary>
    /// Force-completes every showing panel that has a base view, with false and no callback. Panels
    /// without a base view component keep showing.
    /// </summary>
    public static void HideAllUIPanels(this GUIContext gUIContext)
    {
        var uiPanelEntities = Contexts.sharedInstance.gUI.GetEntities(GUIMatcher.UIPanelDisplayStatus);
        foreach (var eachPanelEntity in uiPanelEntities)
        {
            if (eachPanelEntity.uIPanelDisplayStatus.isShowing && eachPanelEntity.hasUIPanelBaseView)
            {
                if(eachPanelEntity.uIPanelBaseView.value != null)
                {
                    eachPanelEntity.uIPanelBaseView.value.ForceCompletePresentation(false, null);
                }                
            }
        }
    }

    /// <summary>
    /// Unlike ShowWorldDialogue, a busy speaker here always returns, with no interrupt or queueing,
    /// and the callback is not invoked.
    /// </summary>
    public static void ShowWorldDialogueFocus(this GUIContext gUIContext, DialogueInfo dialogueInfo, Action completionCallback = null)
    {
        bool speakerExists;
        GameEntity existingSpeakerEntity;
        UpdateActiveSpeakers(dialogueInfo.speakerGO, out speakerExists, out existingSpeakerEntity);

        if (speakerExists == true)
        {
            return;
        }

        GameObject dialogueFocusPanelGO = GameObjectManager.Instance.Spawn("WorldDialogueFocusPanel", true);
        if (dialogueFocusPanelGO != null)
        {
            if (dialogueFocusPanelGO.TryGetComponent(out WorldDialogueFocusPanel dialoguePresentationObj))
            {
                CacheSpeakerSpeechUIPanel(dialogueInfo.speakerGO, dialoguePresentationObj);
                dialoguePresentationObj.Show(dialogueInfo, completionCallback);
            }
        }
    }

    /// <summary>
    /// Handles every IDialogueSpeaker under speakerGO. For each one with a cached panel, it
    /// completes the panel, then removes the component and destroys the entity, so the next
    /// UpdateActiveSpeakers call treats the speaker as free. Speaker entities that have no panel
    /// are left untouched.
    /// </summary>
    public static void ClearSpeakerSpeechPanel(GameObject speakerGO)
    {
        if(speakerGO != null)
        {
            var speakers = speakerGO.GetComponentsInChildren<IDialogueSpeaker>();
            foreach(var eachSpeaker in speakers)
            {
                if (eachSpeaker != null)
                {
                    var spawnLocName = Contexts.sharedInstance.game.GetEntityWithDialogueSpeaker(eachSpeaker);
                    if (spawnLocName != null)
                    {
                        var existingPanel = spawnLocName.dialogueSpeaker.speechPanel;
                        if (existingPanel != null)
                        {
                            existingPanel.CompletePresentation(true, null);
                            spawnLocName.RemoveDialogueSpeaker();
                            spawnLocName.Destroy();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks and registers in one step. A speaker counts as existing only when it has an
    /// IDialogueSpeaker, a matching entity, and that entity is not flagged destroyed; a flagged
    /// entity is destroyed now. When no live entity is found, one is created with a null panel and
    /// false is reported. As a result, a second call before any panel is cached already reports
    /// true, and existingSpeakerEntity stays null on the call that creates the entity.
    /// </summary>
    static void UpdateActiveSpeakers(GameObject speaker, out bool speakerExists, out GameEntity existingSpeakerEntity)
    {
        // Starts at true and is cleared on each path that finds no live speaker entity.
        speakerExists = true;
        IDialogueSpeaker speakerObj = null;
        existingSpeakerEntity = null;
        if (speaker != null)
        {
            speakerObj = speaker.GetComponentInChildren<IDialogueSpeaker>();
        }

        if (speakerObj == null)
        {
            speakerExists = false;
        }
        else
        {
            //If the speaker is not null, check if the speaker or any of its child has a dialoguespeaker.
            var activeGameContext = Contexts.sharedInstance.game;
            existingSpeakerEntity = activeGameContext.GetEntityWithDialogueSpeaker(speakerObj);
            if (existingSpeakerEntity != null)
            {
                if (existingSpeakerEntity.isDestroyed)
                {
                    existingSpeakerEntity.Destroy();
                    existingSpeakerEntity = null;
                }
            }
            if (existingSpeakerEntity == null)
            {
                speakerExists = false;
                activeGameContext.CreateEntity().AddDialogueSpeaker(speakerObj, null);
            }
        }
    }

    /// <summary>
    /// The button's GUIEntity must not already have Canvas, GameEntityId or PositionAttach, because
    /// Entitas Add methods throw when a component is already present. A WorldUIButtonAttachParent
    /// on the game entity overrides its own transform as the anchor. The position update runs once
    /// right away so the element is placed before its first frame.
    /// </summary>
    public static GUIEntity CreateGenericWorldUIElement(this GUIContext gUIContext, Canvas targetCanvas,
        GameEntity e, WorldUIButton targetUIButton)
    {
        GUIEntity uiEntity = targetUIButton.gameObject.GetSpecificEntity<GUIEntity>();

        uiEntity.AddCanvas(targetCanvas);
        uiEntity.AddGameEntityId(e.id.value);

        var targetTransform = e.transform.value;

        if (e.hasWorldUIButtonAttachParent)
        {
            targetTransform = e.worldUIButtonAttachParent.value;
        }

        uiEntity.AddPositionAttach(targetTransform, new Vector3(0, 0, 0));        
        
        PositionAttachHandler.UpdateGUIPositionAttach(uiEntity);

        if(targetCanvas.TryGetComponent(out WorldSpaceOverlayUI worldSpaceCanvasTest))
        {
            worldSpaceCanvasTest.UpdateZTestMode();
        }
        return uiEntity;
    }

    /// <summary>
    /// Shows the cursor if any player's last active controller is keyboard or mouse. Players with
    /// no last active controller are skipped, and having no players hides it.
    /// </summary>
    public static void ShowCursorAccordingToLastControllerUsed()
    {
        bool anyKBMUsed = false;
        foreach (var e in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            Controller lastControllerUsed = ReInput.players.GetPlayer(e.playerId.value).controllers.GetLastActiveController();
            if (lastControllerUsed != null)
            {
                // The flag is overwritten on every iteration, but the loop breaks as soon as it is
                // true, so its final value reflects whether any player used keyboard or mouse.
                anyKBMUsed = lastControllerUsed.identifier.controllerType.IsKBM();
                if (anyKBMUsed == true)
                {
                    break;
                }
            }
        }

        if (anyKBMUsed == true)
        {
            Contexts.sharedInstance.input.ShowCursor();
        }
        else
        {
            Contexts.sharedInstance.input.HideCursor();
        }
    }

    /// <summary>
    /// For each configured stats icon, the method finds the first occurrence of its tag, then the
    /// first double quote at or after it, and inserts " color=#" plus the RGBA hex code just after
    /// that quote. For example, a tag at index 2 with the next quote at 14 inserts at 15; white
    /// becomes FFFFFFFF. Only the first occurrence of each tag is colored. With no quote after the
    /// tag, IndexOf returns -1 and the insert goes at index 0.
    /// </summary>
    public static string InsertSpriteSheetStatsIconColor(this string inputText)
    {
        
        var statsIcons = GameConfig.Instance.UIInfoConfig.statsIconSpriteInfoTable;
        foreach (var item in statsIcons)
        {
            string tag = item.spriteSheetTag;
            int tagIndex = inputText.IndexOf(tag);
            if (tagIndex != -1)
            {
                string colorTag = " color=#" + ColorUtility.ToHtmlStringRGBA(item.color);
                int insertIndex = inputText.IndexOf("\"", tagIndex) + 1; // plus one to account for quotes
                inputText = inputText.Insert(insertIndex, colorTag);
            }
        }

        return inputText;
    }

    /// <summary>
    /// Opens the shared message panel with yes/no prompts and mouse input off. Each button legend
    /// is rebound to the initiating player's input. The yes handler is registered with AddOnce, so
    /// it runs at most once.
    /// </summary>
    public static void ShowConfirmationMessagePanel(int playerIndex, string contentMsg, int[] parameters = null, MewGameFlags mewGameFlags = MewGameFlags.None, Action onConfirmationCallback = null, Action<bool> onCompletionCallback = null)
    {
        MessageUIInfo msgUIInfo = new MessageUIInfo();
        msgUIInfo.contentMessage = new Line();
        msgUIInfo.contentMessage.content = contentMsg;
        msgUIInfo.showChoicePrompts = true;
        msgUIInfo.allowMouseInput = false;

        msgUIInfo.initiatorPlayerID = playerIndex;
        msgUIInfo.mewGameFlags = mewGameFlags;

        //Set params
        msgUIInfo.contentMessage.content = string.Format(msgUIInfo.contentMessage.content, parameters != null && parameters.Length > 0 ? (object)parameters[0] : string.Empty);

        var confirmationPanel = Contexts.sharedInstance.gUI.messagePanel.value;
        foreach(var eachBtnTab in confirmationPanel.buttonLegends)
        {
            eachBtnTab.UpdateInteractionInputActionID(eachBtnTab.interactionInputActionID, playerIndex);
        }

        bool isConfirm = false;
        Action confirmationCallback = () =>
        {
            isConfirm = true;
            onConfirmationCallback?.Invoke();
            foreach (var eachBtnTab in confirmationPanel.buttonLegends)
            {
                // Setting -1 clears the per-player binding made above, but only on the yes path.
                eachBtnTab.specificPlayerUsage = -1;
            }
        };
        confirmationPanel.onChoiceYesEvent.AddOnce(confirmationCallback);

        // The closure reads isConfirm when it runs, so it reports true only if the yes handler
        // fired before the panel completed, and false for any other way of closing.
        Action completionCallback = () => { onCompletionCallback?.Invoke(isConfirm); };
        confirmationPanel.Show(msgUIInfo, completionCallback);
    }
}
