using ProjectStar;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public partial class Contexts {

    public static Contexts sharedInstance {
        get {
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        set { _sharedInstance = value; }
    }

    static Contexts _sharedInstance;

    public AIContext aI { get; set; }
    public AudioContext audio { get; set; }
    public CombatContext combat { get; set; }
    public ConfigContext config { get; set; }
    public FrameworkContext framework { get; set; }
    public GameContext game { get; set; }
    public GameStateContext gameState { get; set; }
    public GUIContext gUI { get; set; }
    public InputContext input { get; set; }
    public ViewContext view { get; set; }
    public WorldContext world { get; set; }

    public Entitas.IContext[] allContexts { get { return new Entitas.IContext [] { aI, audio, combat, config, framework, game, gameState, gUI, input, view, world }; } }

    public Contexts() {
        aI = new AIContext();
        audio = new AudioContext();
        combat = new CombatContext();
        config = new ConfigContext();
        framework = new FrameworkContext();
        game = new GameContext();
        gameState = new GameStateContext();
        gUI = new GUIContext();
        input = new InputContext();
        view = new ViewContext();
        world = new WorldContext();

        InitializeEntityIndices();
    }

    public void Reset() {
        var contexts = allContexts;
        for (int i = 0; i < contexts.Length; i++) {
            contexts[i].Reset();
        }
    }
}

public partial class Contexts {

    public const string AIEntity = "AIEntity";
    public const string GameEntity = "GameEntity";
    public const string Id = "Id";
    public const string AudioSourceId = "AudioSourceId";
    public const string AudioStackStackID = "AudioStackStackID";
    public const string CombatAgent = "CombatAgent";
    public const string DialogueSpeakerOwner = "DialogueSpeakerOwner";
    public const string DockRepairBeaconOwner = "DockRepairBeaconOwner";
    public const string EquippedSpellsOwner = "EquippedSpellsOwner";
    public const string GameEntityId = "GameEntityId";
    public const string HitStopEvent = "HitStopEvent";
    public const string InHealRegion = "InHealRegion";
    public const string InPotentialHealRegion = "InPotentialHealRegion";
    public const string InteractCommandUpdatePlayerID = "InteractCommandUpdatePlayerID";
    public const string LifetimeTargetValue = "LifetimeTargetValue";
    public const string LocationDataLocationData = "LocationDataLocationData";
    public const string MapIconDisplayLinkOwner = "MapIconDisplayLinkOwner";
    public const string MapMarkerWorldIndex = "MapMarkerWorldIndex";
    public const string MonsterDetector = "MonsterDetector";
    public const string OverrideCharacterGenderPlayerId = "OverrideCharacterGenderPlayerId";
    public const string PlayerId = "PlayerId";
    public const string PlayerSleepingSaveStone = "PlayerSleepingSaveStone";
    public const string PlayerVicinityValue = "PlayerVicinityValue";
    public const string PuzzleAnswerPuzzleAnswerData = "PuzzleAnswerPuzzleAnswerData";
    public const string PuzzleLootLocationAnswerData = "PuzzleLootLocationAnswerData";
    public const string PuzzlePieceID = "PuzzlePieceID";
    public const string ReviveBeaconRevivableEntity = "ReviveBeaconRevivableEntity";
    public const string ReviveBeaconReference = "ReviveBeaconReference";
    public const string GunAmmoUIGunOwner = "GunAmmoUIGunOwner";
    public const string InventoryItemPreviewStateTabType = "InventoryItemPreviewStateTabType";
    public const string InventoryItemPreviewStateSubCategoryTabType = "InventoryItemPreviewStateSubCategoryTabType";
    public const string InventoryItemPreviewStateGUID = "InventoryItemPreviewStateGUID";
    public const string MapIconMapIconType = "MapIconMapIconType";
    public const string MapIconWorldCollider = "MapIconWorldCollider";
    public const string PlayerUIButtonSelectConfirmPlayerID = "PlayerUIButtonSelectConfirmPlayerID";
    public const string PlayerUIButtonSelectConfirmHeldPlayerID = "PlayerUIButtonSelectConfirmHeldPlayerID";
    public const string PlayerUIButtonSelectionPlayerID = "PlayerUIButtonSelectionPlayerID";
    public const string UIIsAnimatingPanel = "UIIsAnimatingPanel";
    public const string UIPanelDisplayStatus = "UIPanelDisplayStatus";
    public const string UIPanelFixedPanelType = "UIPanelFixedPanelType";
    public const string UIPanelShowInputStatePanel = "UIPanelShowInputStatePanel";
    public const string UITooltipPlayerID = "UITooltipPlayerID";
    public const string UpgradePanelUpgradePanelType = "UpgradePanelUpgradePanelType";
    public const string WorldDialogueMessageQueueSpeakerEntity = "WorldDialogueMessageQueueSpeakerEntity";
    public const string WorldPuzzlePieceUIOwnerPuzzleAnswerEntity = "WorldPuzzlePieceUIOwnerPuzzleAnswerEntity";
    public const string CameraPanInputAxisPlayerId = "CameraPanInputAxisPlayerId";
    public const string InputAxisPlayerId = "InputAxisPlayerId";
    public const string MapUIInputAxisPlayerId = "MapUIInputAxisPlayerId";
    public const string MapUIInputZoomAxisPlayerId = "MapUIInputZoomAxisPlayerId";

    public void InitializeEntityIndices() {
        aI.AddEntityIndex(new Entitas.EntityIndex<AIEntity, AIEntity>(
            AIEntity,
            aI.GetGroup(AIMatcher.AIEntity),
            (e, c) => ((AIEntityComponent)c).value));

        aI.AddEntityIndex(new Entitas.PrimaryEntityIndex<AIEntity, GameEntity>(
            GameEntity,
            aI.GetGroup(AIMatcher.GameEntity),
            (e, c) => ((GameEntityComponent)c).value));

        aI.AddEntityIndex(new Entitas.PrimaryEntityIndex<AIEntity, int>(
            Id,
            aI.GetGroup(AIMatcher.Id),
            (e, c) => ((ProjectStar.IdComponent)c).value));

        audio.AddEntityIndex(new Entitas.PrimaryEntityIndex<AudioEntity, uint>(
            AudioSourceId,
            audio.GetGroup(AudioMatcher.AudioSourceId),
            (e, c) => ((AudioSourceIdComponent)c).value));

        audio.AddEntityIndex(new Entitas.PrimaryEntityIndex<AudioEntity, uint>(
            AudioStackStackID,
            audio.GetGroup(AudioMatcher.AudioStack),
            (e, c) => ((AudioStackComponent)c).stackID));

        audio.AddEntityIndex(new Entitas.PrimaryEntityIndex<AudioEntity, int>(
            Id,
            audio.GetGroup(AudioMatcher.Id),
            (e, c) => ((ProjectStar.IdComponent)c).value));

        combat.AddEntityIndex(new Entitas.PrimaryEntityIndex<CombatEntity, CombatAgent>(
            CombatAgent,
            combat.GetGroup(CombatMatcher.CombatAgent),
            (e, c) => ((CombatAgentComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, CombatAgent>(
            CombatAgent,
            game.GetGroup(GameMatcher.CombatAgent),
            (e, c) => ((CombatAgentComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, IDialogueSpeaker>(
            DialogueSpeakerOwner,
            game.GetGroup(GameMatcher.DialogueSpeaker),
            (e, c) => ((DialogueSpeakerComponent)c).owner));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameEntity>(
            DockRepairBeaconOwner,
            game.GetGroup(GameMatcher.DockRepairBeacon),
            (e, c) => ((DockRepairBeaconComponent)c).owner));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameEntity>(
            EquippedSpellsOwner,
            game.GetGroup(GameMatcher.EquippedSpells),
            (e, c) => ((EquippedSpellsComponent)c).owner));

        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, int>(
            GameEntityId,
            game.GetGroup(GameMatcher.GameEntityId),
            (e, c) => ((ProjectStar.GameEntityIdComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, UnityEngine.GameObject>(
            HitStopEvent,
            game.GetGroup(GameMatcher.HitStopEvent),
            (e, c) => ((HitStopEventComponent)c).target));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(
            Id,
            game.GetGroup(GameMatcher.Id),
            (e, c) => ((ProjectStar.IdComponent)c).value));

        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, GameEntity>(
            InHealRegion,
            game.GetGroup(GameMatcher.InHealRegion),
            (e, c) => ((InHealRegionComponent)c).healer));

        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, GameEntity>(
            InPotentialHealRegion,
            game.GetGroup(GameMatcher.InPotentialHealRegion),
            (e, c) => ((InPotentialHealRegionComponent)c).healer));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(
            InteractCommandUpdatePlayerID,
            game.GetGroup(GameMatcher.InteractCommandUpdate),
            (e, c) => ((InteractCommandUpdateComponent)c).playerID));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameObject>(
            LifetimeTargetValue,
            game.GetGroup(GameMatcher.LifetimeTarget),
            (e, c) => ((LifetimeTargetComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, LocationData>(
            LocationDataLocationData,
            game.GetGroup(GameMatcher.LocationData),
            (e, c) => ((LocationDataComponent)c).locationData));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameEntity>(
            MapIconDisplayLinkOwner,
            game.GetGroup(GameMatcher.MapIconDisplayLink),
            (e, c) => ((MapIconDisplayLinkComponent)c).owner));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(
            MapMarkerWorldIndex,
            game.GetGroup(GameMatcher.MapMarkerWorldIndex),
            (e, c) => ((MapMarkerWorldIndexComponent)c).index));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, MonsterDetectorBehaviour>(
            MonsterDetector,
            game.GetGroup(GameMatcher.MonsterDetector),
            (e, c) => ((MonsterDetectorComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(
            OverrideCharacterGenderPlayerId,
            game.GetGroup(GameMatcher.OverrideCharacterGender),
            (e, c) => ((OverrideCharacterGenderComponent)c).playerId));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(
            PlayerId,
            game.GetGroup(GameMatcher.PlayerId),
            (e, c) => ((PlayerIdComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameEntity>(
            PlayerSleepingSaveStone,
            game.GetGroup(GameMatcher.PlayerSleepingSaveStone),
            (e, c) => ((PlayerSleepingSaveStoneComponent)c).player));

        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, GameEntity>(
            PlayerVicinityValue,
            game.GetGroup(GameMatcher.PlayerVicinity),
            (e, c) => ((PlayerVicinityComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, PuzzleAnswerData>(
            PuzzleAnswerPuzzleAnswerData,
            game.GetGroup(GameMatcher.PuzzleAnswer),
            (e, c) => ((PuzzleAnswerComponent)c).puzzleAnswerData));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, PuzzleAnswerData>(
            PuzzleLootLocationAnswerData,
            game.GetGroup(GameMatcher.PuzzleLootLocation),
            (e, c) => ((PuzzleLootLocationComponent)c).answerData));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, PuzzlePieceID>(
            PuzzlePieceID,
            game.GetGroup(GameMatcher.PuzzlePieceID),
            (e, c) => ((PuzzlePieceIDComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameEntity>(
            ReviveBeaconRevivableEntity,
            game.GetGroup(GameMatcher.ReviveBeacon),
            (e, c) => ((ReviveBeaconComponent)c).revivableEntity));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameEntity>(
            ReviveBeaconReference,
            game.GetGroup(GameMatcher.ReviveBeaconReference),
            (e, c) => ((ReviveBeaconReferenceComponent)c).value));

        gUI.AddEntityIndex(new Entitas.EntityIndex<GUIEntity, int>(
            GameEntityId,
            gUI.GetGroup(GUIMatcher.GameEntityId),
            (e, c) => ((ProjectStar.GameEntityIdComponent)c).value));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, GameEntity>(
            GunAmmoUIGunOwner,
            gUI.GetGroup(GUIMatcher.GunAmmoUI),
            (e, c) => ((ProjectStar.GunAmmoUIComponent)c).gunOwner));

        gUI.AddEntityIndex(new Entitas.EntityIndex<GUIEntity, GenericTabType>(
            InventoryItemPreviewStateTabType,
            gUI.GetGroup(GUIMatcher.InventoryItemPreviewState),
            (e, c) => ((ProjectStar.InventoryItemPreviewStateComponent)c).tabType));

        gUI.AddEntityIndex(new Entitas.EntityIndex<GUIEntity, GenericTabType>(
            InventoryItemPreviewStateSubCategoryTabType,
            gUI.GetGroup(GUIMatcher.InventoryItemPreviewState),
            (e, c) => ((ProjectStar.InventoryItemPreviewStateComponent)c).subCategoryTabType));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, string>(
            InventoryItemPreviewStateGUID,
            gUI.GetGroup(GUIMatcher.InventoryItemPreviewState),
            (e, c) => ((ProjectStar.InventoryItemPreviewStateComponent)c).GUID));

        gUI.AddEntityIndex(new Entitas.EntityIndex<GUIEntity, MapIconType>(
            MapIconMapIconType,
            gUI.GetGroup(GUIMatcher.MapIcon),
            (e, c) => ((ProjectStar.MapIconComponent)c).mapIconType));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, Collider>(
            MapIconWorldCollider,
            gUI.GetGroup(GUIMatcher.MapIcon),
            (e, c) => ((ProjectStar.MapIconComponent)c).worldCollider));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, int>(
            PlayerUIButtonSelectConfirmPlayerID,
            gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm),
            (e, c) => ((PlayerUIButtonSelectConfirmComponent)c).playerID));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, int>(
            PlayerUIButtonSelectConfirmHeldPlayerID,
            gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirmHeld),
            (e, c) => ((PlayerUIButtonSelectConfirmHeldComponent)c).playerID));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, int>(
            PlayerUIButtonSelectionPlayerID,
            gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection),
            (e, c) => ((PlayerUIButtonSelectionComponent)c).playerID));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, UIInventorySubPanel>(
            UIIsAnimatingPanel,
            gUI.GetGroup(GUIMatcher.UIIsAnimatingPanel),
            (e, c) => ((UIIsAnimatingPanelComponent)c).value));

        gUI.AddEntityIndex(new Entitas.EntityIndex<GUIEntity, bool>(
            UIPanelDisplayStatus,
            gUI.GetGroup(GUIMatcher.UIPanelDisplayStatus),
            (e, c) => ((UIPanelDisplayStatusComponent)c).isShowing));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, UIPanelFixedType>(
            UIPanelFixedPanelType,
            gUI.GetGroup(GUIMatcher.UIPanelFixed),
            (e, c) => ((UIPanelFixedComponent)c).panelType));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, UIPanelBase>(
            UIPanelShowInputStatePanel,
            gUI.GetGroup(GUIMatcher.UIPanelShowInputState),
            (e, c) => ((UIPanelShowInputStateComponent)c).panel));

        gUI.AddEntityIndex(new Entitas.EntityIndex<GUIEntity, int>(
            UITooltipPlayerID,
            gUI.GetGroup(GUIMatcher.UITooltip),
            (e, c) => ((UITooltipComponent)c).playerID));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, UpgradePanel.UpgradePanelType>(
            UpgradePanelUpgradePanelType,
            gUI.GetGroup(GUIMatcher.UpgradePanel),
            (e, c) => ((UpgradePanelComponent)c).upgradePanelType));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<GUIEntity, GameEntity>(
            WorldDialogueMessageQueueSpeakerEntity,
            gUI.GetGroup(GUIMatcher.WorldDialogueMessageQueue),
            (e, c) => ((WorldDialogueMessageQueueComponent)c).speakerEntity));

        gUI.AddEntityIndex(new Entitas.EntityIndex<GUIEntity, GameEntity>(
            WorldPuzzlePieceUIOwnerPuzzleAnswerEntity,
            gUI.GetGroup(GUIMatcher.WorldPuzzlePieceUIOwner),
            (e, c) => ((WorldPuzzlePieceUIOwner)c).puzzleAnswerEntity));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<InputEntity, uint>(
            AudioSourceId,
            input.GetGroup(InputMatcher.AudioSourceId),
            (e, c) => ((AudioSourceIdComponent)c).value));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<InputEntity, int>(
            CameraPanInputAxisPlayerId,
            input.GetGroup(InputMatcher.CameraPanInputAxis),
            (e, c) => ((CameraPanInputAxisComponent)c).playerId));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<InputEntity, int>(
            InputAxisPlayerId,
            input.GetGroup(InputMatcher.InputAxis),
            (e, c) => ((InputAxisComponent)c).playerId));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<InputEntity, int>(
            InteractCommandUpdatePlayerID,
            input.GetGroup(InputMatcher.InteractCommandUpdate),
            (e, c) => ((InteractCommandUpdateComponent)c).playerID));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<InputEntity, int>(
            MapUIInputAxisPlayerId,
            input.GetGroup(InputMatcher.MapUIInputAxis),
            (e, c) => ((MapUIInputAxisComponent)c).playerId));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<InputEntity, int>(
            MapUIInputZoomAxisPlayerId,
            input.GetGroup(InputMatcher.MapUIInputZoomAxis),
            (e, c) => ((MapUIInputZoomAxisComponent)c).playerId));
    }
}

public static class ContextsExtensions {

    public static System.Collections.Generic.HashSet<AIEntity> GetEntitiesWithAIEntity(this AIContext context, AIEntity value) {
        return ((Entitas.EntityIndex<AIEntity, AIEntity>)context.GetEntityIndex(Contexts.AIEntity)).GetEntities(value);
    }

    public static AIEntity GetEntityWithGameEntity(this AIContext context, GameEntity value) {
        return ((Entitas.PrimaryEntityIndex<AIEntity, GameEntity>)context.GetEntityIndex(Contexts.GameEntity)).GetEntity(value);
    }

    public static AIEntity GetEntityWithId(this AIContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<AIEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static AudioEntity GetEntityWithAudioSourceId(this AudioContext context, uint value) {
        return ((Entitas.PrimaryEntityIndex<AudioEntity, uint>)context.GetEntityIndex(Contexts.AudioSourceId)).GetEntity(value);
    }

    public static AudioEntity GetEntityWithAudioStackStackID(this AudioContext context, uint stackID) {
        return ((Entitas.PrimaryEntityIndex<AudioEntity, uint>)context.GetEntityIndex(Contexts.AudioStackStackID)).GetEntity(stackID);
    }

    public static AudioEntity GetEntityWithId(this AudioContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<AudioEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static CombatEntity GetEntityWithCombatAgent(this CombatContext context, CombatAgent value) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, CombatAgent>)context.GetEntityIndex(Contexts.CombatAgent)).GetEntity(value);
    }

    public static GameEntity GetEntityWithCombatAgent(this GameContext context, CombatAgent value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, CombatAgent>)context.GetEntityIndex(Contexts.CombatAgent)).GetEntity(value);
    }

    public static GameEntity GetEntityWithDialogueSpeakerOwner(this GameContext context, IDialogueSpeaker owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, IDialogueSpeaker>)context.GetEntityIndex(Contexts.DialogueSpeakerOwner)).GetEntity(owner);
    }

    public static GameEntity GetEntityWithDockRepairBeaconOwner(this GameContext context, GameEntity owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.DockRepairBeaconOwner)).GetEntity(owner);
    }

    public static GameEntity GetEntityWithEquippedSpellsOwner(this GameContext context, GameEntity owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.EquippedSpellsOwner)).GetEntity(owner);
    }

    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithGameEntityId(this GameContext context, int value) {
        return ((Entitas.EntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.GameEntityId)).GetEntities(value);
    }

    public static GameEntity GetEntityWithHitStopEvent(this GameContext context, UnityEngine.GameObject target) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, UnityEngine.GameObject>)context.GetEntityIndex(Contexts.HitStopEvent)).GetEntity(target);
    }

    public static GameEntity GetEntityWithId(this GameContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithInHealRegion(this GameContext context, GameEntity healer) {
        return ((Entitas.EntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.InHealRegion)).GetEntities(healer);
    }

    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithInPotentialHealRegion(this GameContext context, GameEntity healer) {
        return ((Entitas.EntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.InPotentialHealRegion)).GetEntities(healer);
    }

    public static GameEntity GetEntityWithInteractCommandUpdatePlayerID(this GameContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.InteractCommandUpdatePlayerID)).GetEntity(playerID);
    }

    public static GameEntity GetEntityWithLifetimeTargetValue(this GameContext context, GameObject value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameObject>)context.GetEntityIndex(Contexts.LifetimeTargetValue)).GetEntity(value);
    }

    public static GameEntity GetEntityWithLocationDataLocationData(this GameContext context, LocationData locationData) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, LocationData>)context.GetEntityIndex(Contexts.LocationDataLocationData)).GetEntity(locationData);
    }

    public static GameEntity GetEntityWithMapIconDisplayLinkOwner(this GameContext context, GameEntity owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.MapIconDisplayLinkOwner)).GetEntity(owner);
    }

    public static GameEntity GetEntityWithMapMarkerWorldIndex(this GameContext context, int index) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.MapMarkerWorldIndex)).GetEntity(index);
    }

    public static GameEntity GetEntityWithMonsterDetector(this GameContext context, MonsterDetectorBehaviour value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, MonsterDetectorBehaviour>)context.GetEntityIndex(Contexts.MonsterDetector)).GetEntity(value);
    }

    public static GameEntity GetEntityWithOverrideCharacterGenderPlayerId(this GameContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.OverrideCharacterGenderPlayerId)).GetEntity(playerId);
    }

    public static GameEntity GetEntityWithPlayerId(this GameContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.PlayerId)).GetEntity(value);
    }

    public static GameEntity GetEntityWithPlayerSleepingSaveStone(this GameContext context, GameEntity player) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.PlayerSleepingSaveStone)).GetEntity(player);
    }

    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithPlayerVicinityValue(this GameContext context, GameEntity value) {
        return ((Entitas.EntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.PlayerVicinityValue)).GetEntities(value);
    }

    public static GameEntity GetEntityWithPuzzleAnswerPuzzleAnswerData(this GameContext context, PuzzleAnswerData puzzleAnswerData) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PuzzleAnswerData>)context.GetEntityIndex(Contexts.PuzzleAnswerPuzzleAnswerData)).GetEntity(puzzleAnswerData);
    }

    public static GameEntity GetEntityWithPuzzleLootLocationAnswerData(this GameContext context, PuzzleAnswerData answerData) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PuzzleAnswerData>)context.GetEntityIndex(Contexts.PuzzleLootLocationAnswerData)).GetEntity(answerData);
    }

    public static GameEntity GetEntityWithPuzzlePieceID(this GameContext context, PuzzlePieceID value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PuzzlePieceID>)context.GetEntityIndex(Contexts.PuzzlePieceID)).GetEntity(value);
    }

    public static GameEntity GetEntityWithReviveBeaconRevivableEntity(this GameContext context, GameEntity revivableEntity) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.ReviveBeaconRevivableEntity)).GetEntity(revivableEntity);
    }

    public static GameEntity GetEntityWithReviveBeaconReference(this GameContext context, GameEntity value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.ReviveBeaconReference)).GetEntity(value);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithGameEntityId(this GUIContext context, int value) {
        return ((Entitas.EntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.GameEntityId)).GetEntities(value);
    }

    public static GUIEntity GetEntityWithGunAmmoUIGunOwner(this GUIContext context, GameEntity gunOwner) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, GameEntity>)context.GetEntityIndex(Contexts.GunAmmoUIGunOwner)).GetEntity(gunOwner);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithInventoryItemPreviewStateTabType(this GUIContext context, GenericTabType tabType) {
        return ((Entitas.EntityIndex<GUIEntity, GenericTabType>)context.GetEntityIndex(Contexts.InventoryItemPreviewStateTabType)).GetEntities(tabType);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithInventoryItemPreviewStateSubCategoryTabType(this GUIContext context, GenericTabType subCategoryTabType) {
        return ((Entitas.EntityIndex<GUIEntity, GenericTabType>)context.GetEntityIndex(Contexts.InventoryItemPreviewStateSubCategoryTabType)).GetEntities(subCategoryTabType);
    }

    public static GUIEntity GetEntityWithInventoryItemPreviewStateGUID(this GUIContext context, string GUID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, string>)context.GetEntityIndex(Contexts.InventoryItemPreviewStateGUID)).GetEntity(GUID);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithMapIconMapIconType(this GUIContext context, MapIconType mapIconType) {
        return ((Entitas.EntityIndex<GUIEntity, MapIconType>)context.GetEntityIndex(Contexts.MapIconMapIconType)).GetEntities(mapIconType);
    }

    public static GUIEntity GetEntityWithMapIconWorldCollider(this GUIContext context, Collider worldCollider) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, Collider>)context.GetEntityIndex(Contexts.MapIconWorldCollider)).GetEntity(worldCollider);
    }

    public static GUIEntity GetEntityWithPlayerUIButtonSelectConfirmPlayerID(this GUIContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.PlayerUIButtonSelectConfirmPlayerID)).GetEntity(playerID);
    }

    public static GUIEntity GetEntityWithPlayerUIButtonSelectConfirmHeldPlayerID(this GUIContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.PlayerUIButtonSelectConfirmHeldPlayerID)).GetEntity(playerID);
    }

    public static GUIEntity GetEntityWithPlayerUIButtonSelectionPlayerID(this GUIContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.PlayerUIButtonSelectionPlayerID)).GetEntity(playerID);
    }

    public static GUIEntity GetEntityWithUIIsAnimatingPanel(this GUIContext context, UIInventorySubPanel value) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UIInventorySubPanel>)context.GetEntityIndex(Contexts.UIIsAnimatingPanel)).GetEntity(value);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithUIPanelDisplayStatus(this GUIContext context, bool isShowing) {
        return ((Entitas.EntityIndex<GUIEntity, bool>)context.GetEntityIndex(Contexts.UIPanelDisplayStatus)).GetEntities(isShowing);
    }

    public static GUIEntity GetEntityWithUIPanelFixedPanelType(this GUIContext context, UIPanelFixedType panelType) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UIPanelFixedType>)context.GetEntityIndex(Contexts.UIPanelFixedPanelType)).GetEntity(panelType);
    }

    public static GUIEntity GetEntityWithUIPanelShowInputStatePanel(this GUIContext context, UIPanelBase panel) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UIPanelBase>)context.GetEntityIndex(Contexts.UIPanelShowInputStatePanel)).GetEntity(panel);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithUITooltipPlayerID(this GUIContext context, int playerID) {
        return ((Entitas.EntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.UITooltipPlayerID)).GetEntities(playerID);
    }

    public static GUIEntity GetEntityWithUpgradePanelUpgradePanelType(this GUIContext context, UpgradePanel.UpgradePanelType upgradePanelType) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UpgradePanel.UpgradePanelType>)context.GetEntityIndex(Contexts.UpgradePanelUpgradePanelType)).GetEntity(upgradePanelType);
    }

    public static GUIEntity GetEntityWithWorldDialogueMessageQueueSpeakerEntity(this GUIContext context, GameEntity speakerEntity) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, GameEntity>)context.GetEntityIndex(Contexts.WorldDialogueMessageQueueSpeakerEntity)).GetEntity(speakerEntity);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithWorldPuzzlePieceUIOwnerPuzzleAnswerEntity(this GUIContext context, GameEntity puzzleAnswerEntity) {
        return ((Entitas.EntityIndex<GUIEntity, GameEntity>)context.GetEntityIndex(Contexts.WorldPuzzlePieceUIOwnerPuzzleAnswerEntity)).GetEntities(puzzleAnswerEntity);
    }

    public static InputEntity GetEntityWithAudioSourceId(this InputContext context, uint value) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, uint>)context.GetEntityIndex(Contexts.AudioSourceId)).GetEntity(value);
    }

    public static InputEntity GetEntityWithCameraPanInputAxisPlayerId(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.CameraPanInputAxisPlayerId)).GetEntity(playerId);
    }

    public static InputEntity GetEntityWithInputAxisPlayerId(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.InputAxisPlayerId)).GetEntity(playerId);
    }

    public static InputEntity GetEntityWithInteractCommandUpdatePlayerID(this InputContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.InteractCommandUpdatePlayerID)).GetEntity(playerID);
    }

    public static InputEntity GetEntityWithMapUIInputAxisPlayerId(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.MapUIInputAxisPlayerId)).GetEntity(playerId);
    }

    public static InputEntity GetEntityWithMapUIInputZoomAxisPlayerId(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.MapUIInputZoomAxisPlayerId)).GetEntity(playerId);
    }
}
