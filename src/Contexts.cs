using ProjectStar;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public partial class Contexts {

    /// <summary>
    /// Built lazily on first read. Assigning null makes the next read construct a fresh set of
    /// contexts.
    /// </summary>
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

    /// <summary>
    /// Builds a new array on every call; this order is the order Reset walks.
    /// </summary>
    public Entitas.IContext[] allContexts { get { return new Entitas.IContext [] { aI, audio, combat, config, framework, game, gameState, gUI, input, view, world }; } }

    /// <summary>
    /// Indices are registered last because each one reads a group from a context that must already
    /// exist.
    /// </summary>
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

    /// <summary>
    /// Resets each context in turn; the entity indices registered in the constructor are not
    /// removed by this.
    /// </summary>
    public void Reset() {
        var contexts = allContexts;
        for (int i = 0; i < contexts.Length; i++) {
            contexts[i].Reset();
        }
    }
}

public partial class Contexts {

    /// <summary>
    /// Index names only need to be unique within one context, so Id, AudioSourceId, CombatAgent,
    /// GameEntityId and InteractCommandUpdate are reused across contexts. Registering the same name
    /// twice in one context makes AddEntityIndex throw.
    /// </summary>
    public const string AIEntity = "AIEntity";
    public const string GameEntity = "GameEntity";
    public const string Id = "Id";
    public const string AudioSourceId = "AudioSourceId";
    public const string AudioStack = "AudioStack";
    public const string CombatAgent = "CombatAgent";
    public const string DialogueSpeaker = "DialogueSpeaker";
    public const string DockRepairBeacon = "DockRepairBeacon";
    public const string EquippedSpells = "EquippedSpells";
    public const string GameEntityId = "GameEntityId";
    public const string HitStopEvent = "HitStopEvent";
    public const string InHealRegion = "InHealRegion";
    public const string InPotentialHealRegion = "InPotentialHealRegion";
    public const string InteractCommandUpdate = "InteractCommandUpdate";
    public const string LifetimeTarget = "LifetimeTarget";
    public const string LocationData = "LocationData";
    public const string MapIconDisplayLink = "MapIconDisplayLink";
    public const string MapMarkerWorldIndex = "MapMarkerWorldIndex";
    public const string MonsterDetector = "MonsterDetector";
    public const string OverrideCharacterGender = "OverrideCharacterGender";
    public const string PlayerId = "PlayerId";
    public const string PlayerSleepingSaveStone = "PlayerSleepingSaveStone";
    public const string PlayerVicinity = "PlayerVicinity";
    public const string PuzzleAnswer = "PuzzleAnswer";
    public const string PuzzleLootLocation = "PuzzleLootLocation";
    public const string PuzzlePieceID = "PuzzlePieceID";
    public const string ReviveBeacon = "ReviveBeacon";
    public const string ReviveBeaconReference = "ReviveBeaconReference";
    public const string GunAmmoUI = "GunAmmoUI";
    public const string InventoryItemPreviewStateTabType = "InventoryItemPreviewStateTabType";
    public const string InventoryItemPreviewStateSubCategoryTabType = "InventoryItemPreviewStateSubCategoryTabType";
    public const string InventoryItemPreviewStateGUID = "InventoryItemPreviewStateGUID";
    public const string MapIconMapIconType = "MapIconMapIconType";
    public const string MapIconWorldCollider = "MapIconWorldCollider";
    public const string PlayerUIButtonSelectConfirm = "PlayerUIButtonSelectConfirm";
    public const string PlayerUIButtonSelectConfirmHeld = "PlayerUIButtonSelectConfirmHeld";
    public const string PlayerUIButtonSelection = "PlayerUIButtonSelection";
    public const string UIIsAnimatingPanel = "UIIsAnimatingPanel";
    public const string UIPanelDisplayStatus = "UIPanelDisplayStatus";
    public const string UIPanelFixed = "UIPanelFixed";
    public const string UIPanelShowInputState = "UIPanelShowInputState";
    public const string UITooltip = "UITooltip";
    public const string UpgradePanel = "UpgradePanel";
    public const string WorldDialogueMessageQueue = "WorldDialogueMessageQueue";
    public const string WorldPuzzlePieceUIOwner = "WorldPuzzlePieceUIOwner";
    public const string CameraPanInputAxis = "CameraPanInputAxis";
    public const string InputAxis = "InputAxis";
    public const string MapUIInputAxis = "MapUIInputAxis";
    public const string MapUIInputZoomAxis = "MapUIInputZoomAxis";

    /// <summary>
    /// A PrimaryEntityIndex allows one entity per key and throws when a second entity arrives with
    /// a key already present. An EntityIndex keeps a set of entities per key.
    /// </summary>
    public void InitializeEntityIndices() {
        // This is a set index, so several AI entities may point at the same AI entity.
        aI.AddEntityIndex(new Entitas.EntityIndex<global::AIEntity, global::AIEntity>(
            Contexts.AIEntity,
            aI.GetGroup(AIMatcher.AIEntity),
            (e, c) => ((AIEntityComponent)c).value));

        // Primary: each game entity maps to at most one AI entity.
        aI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::AIEntity, global::GameEntity>(
            Contexts.GameEntity,
            aI.GetGroup(AIMatcher.GameEntity),
            (e, c) => ((GameEntityComponent)c).value));

        aI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::AIEntity, int>(
            Contexts.Id,
            aI.GetGroup(AIMatcher.Id),
            (e, c) => ((ProjectStar.IdComponent)c).value));

        // Audio sources and audio stacks are keyed by uint IDs; a repeated ID within the audio
        // context throws.
        audio.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::AudioEntity, uint>(
            Contexts.AudioSourceId,
            audio.GetGroup(AudioMatcher.AudioSourceId),
            (e, c) => ((AudioSourceIdComponent)c).value));

        audio.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::AudioEntity, uint>(
            Contexts.AudioStack,
            audio.GetGroup(AudioMatcher.AudioStack),
            (e, c) => ((AudioStackComponent)c).stackID));

        audio.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::AudioEntity, int>(
            Contexts.Id,
            audio.GetGroup(AudioMatcher.Id),
            (e, c) => ((ProjectStar.IdComponent)c).value));

        // The combat and game contexts each index CombatAgent separately, so a hit in one says
        // nothing about the other.
        combat.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::CombatEntity, global::CombatAgent>(
            Contexts.CombatAgent,
            combat.GetGroup(CombatMatcher.CombatAgent),
            (e, c) => ((CombatAgentComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::CombatAgent>(
            Contexts.CombatAgent,
            game.GetGroup(GameMatcher.CombatAgent),
            (e, c) => ((CombatAgentComponent)c).value));

        // Keyed by the owning speaker, so one speaker yields at most one game entity.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, IDialogueSpeaker>(
            Contexts.DialogueSpeaker,
            game.GetGroup(GameMatcher.DialogueSpeaker),
            (e, c) => ((DialogueSpeakerComponent)c).owner));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.DockRepairBeacon,
            game.GetGroup(GameMatcher.DockRepairBeacon),
            (e, c) => ((DockRepairBeaconComponent)c).owner));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.EquippedSpells,
            game.GetGroup(GameMatcher.EquippedSpells),
            (e, c) => ((EquippedSpellsComponent)c).owner));

        // Non-primary: many game entities can share one GameEntityId, unlike Id below, which must
        // be unique.
        game.AddEntityIndex(new Entitas.EntityIndex<global::GameEntity, int>(
            Contexts.GameEntityId,
            game.GetGroup(GameMatcher.GameEntityId),
            (e, c) => ((ProjectStar.GameEntityIdComponent)c).value));

        // Keyed by the target GameObject, so only one hit-stop event per target can exist at a
        // time.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, UnityEngine.GameObject>(
            Contexts.HitStopEvent,
            game.GetGroup(GameMatcher.HitStopEvent),
            (e, c) => ((HitStopEventComponent)c).target));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, int>(
            Contexts.Id,
            game.GetGroup(GameMatcher.Id),
            (e, c) => ((ProjectStar.IdComponent)c).value));

        // Heal regions use sets keyed by the healer, since many entities can be in one region.
        game.AddEntityIndex(new Entitas.EntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.InHealRegion,
            game.GetGroup(GameMatcher.InHealRegion),
            (e, c) => ((InHealRegionComponent)c).healer));

        game.AddEntityIndex(new Entitas.EntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.InPotentialHealRegion,
            game.GetGroup(GameMatcher.InPotentialHealRegion),
            (e, c) => ((InPotentialHealRegionComponent)c).healer));

        // Allows one InteractCommandUpdate per player ID here; the input context keeps its own
        // index under the same name.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, int>(
            Contexts.InteractCommandUpdate,
            game.GetGroup(GameMatcher.InteractCommandUpdate),
            (e, c) => ((InteractCommandUpdateComponent)c).playerID));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, GameObject>(
            Contexts.LifetimeTarget,
            game.GetGroup(GameMatcher.LifetimeTarget),
            (e, c) => ((LifetimeTargetComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::LocationData>(
            Contexts.LocationData,
            game.GetGroup(GameMatcher.LocationData),
            (e, c) => ((LocationDataComponent)c).locationData));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.MapIconDisplayLink,
            game.GetGroup(GameMatcher.MapIconDisplayLink),
            (e, c) => ((MapIconDisplayLinkComponent)c).owner));

        // Allows one map marker per world index.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, int>(
            Contexts.MapMarkerWorldIndex,
            game.GetGroup(GameMatcher.MapMarkerWorldIndex),
            (e, c) => ((MapMarkerWorldIndexComponent)c).index));

        // Keyed by the detector behaviour instance, so each detector maps to one game entity.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, MonsterDetectorBehaviour>(
            Contexts.MonsterDetector,
            game.GetGroup(GameMatcher.MonsterDetector),
            (e, c) => ((MonsterDetectorComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, int>(
            Contexts.OverrideCharacterGender,
            game.GetGroup(GameMatcher.OverrideCharacterGender),
            (e, c) => ((OverrideCharacterGenderComponent)c).playerId));

        // Primary: two game entities with the same player ID cannot coexist.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, int>(
            Contexts.PlayerId,
            game.GetGroup(GameMatcher.PlayerId),
            (e, c) => ((PlayerIdComponent)c).value));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.PlayerSleepingSaveStone,
            game.GetGroup(GameMatcher.PlayerSleepingSaveStone),
            (e, c) => ((PlayerSleepingSaveStoneComponent)c).player));

        // A set index: many entities may share one vicinity key.
        game.AddEntityIndex(new Entitas.EntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.PlayerVicinity,
            game.GetGroup(GameMatcher.PlayerVicinity),
            (e, c) => ((PlayerVicinityComponent)c).value));

        // PuzzleAnswer and PuzzleLootLocation share a key type but are separate indices, so one
        // answer can have both an answer entity and a loot-location entity.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, PuzzleAnswerData>(
            Contexts.PuzzleAnswer,
            game.GetGroup(GameMatcher.PuzzleAnswer),
            (e, c) => ((PuzzleAnswerComponent)c).puzzleAnswerData));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, PuzzleAnswerData>(
            Contexts.PuzzleLootLocation,
            game.GetGroup(GameMatcher.PuzzleLootLocation),
            (e, c) => ((PuzzleLootLocationComponent)c).answerData));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::PuzzlePieceID>(
            Contexts.PuzzlePieceID,
            game.GetGroup(GameMatcher.PuzzlePieceID),
            (e, c) => ((PuzzlePieceIDComponent)c).value));

        // ReviveBeacon is keyed by the entity to revive, and ReviveBeaconReference by its own
        // value field, so the two lookups answer different questions.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.ReviveBeacon,
            game.GetGroup(GameMatcher.ReviveBeacon),
            (e, c) => ((ReviveBeaconComponent)c).revivableEntity));

        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GameEntity, global::GameEntity>(
            Contexts.ReviveBeaconReference,
            game.GetGroup(GameMatcher.ReviveBeaconReference),
            (e, c) => ((ReviveBeaconReferenceComponent)c).value));

        gUI.AddEntityIndex(new Entitas.EntityIndex<global::GUIEntity, int>(
            Contexts.GameEntityId,
            gUI.GetGroup(GUIMatcher.GameEntityId),
            (e, c) => ((ProjectStar.GameEntityIdComponent)c).value));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, global::GameEntity>(
            Contexts.GunAmmoUI,
            gUI.GetGroup(GUIMatcher.GunAmmoUI),
            (e, c) => ((ProjectStar.GunAmmoUIComponent)c).gunOwner));

        // The three InventoryItemPreviewState indices read the same group with different keys. The
        // two tab types may repeat, but each GUID must be unique.
        gUI.AddEntityIndex(new Entitas.EntityIndex<global::GUIEntity, GenericTabType>(
            Contexts.InventoryItemPreviewStateTabType,
            gUI.GetGroup(GUIMatcher.InventoryItemPreviewState),
            (e, c) => ((ProjectStar.InventoryItemPreviewStateComponent)c).tabType));

        gUI.AddEntityIndex(new Entitas.EntityIndex<global::GUIEntity, GenericTabType>(
            Contexts.InventoryItemPreviewStateSubCategoryTabType,
            gUI.GetGroup(GUIMatcher.InventoryItemPreviewState),
            (e, c) => ((ProjectStar.InventoryItemPreviewStateComponent)c).subCategoryTabType));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, string>(
            Contexts.InventoryItemPreviewStateGUID,
            gUI.GetGroup(GUIMatcher.InventoryItemPreviewState),
            (e, c) => ((ProjectStar.InventoryItemPreviewStateComponent)c).GUID));

        gUI.AddEntityIndex(new Entitas.EntityIndex<global::GUIEntity, MapIconType>(
            Contexts.MapIconMapIconType,
            gUI.GetGroup(GUIMatcher.MapIcon),
            (e, c) => ((ProjectStar.MapIconComponent)c).mapIconType));

        // MapIcon feeds two indices: many icons share a type, while each world collider belongs to
        // one icon.
        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, Collider>(
            Contexts.MapIconWorldCollider,
            gUI.GetGroup(GUIMatcher.MapIcon),
            (e, c) => ((ProjectStar.MapIconComponent)c).worldCollider));

        // The per-player UI indices below are primary, so each player ID may hold only one entity
        // of each kind.
        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, int>(
            Contexts.PlayerUIButtonSelectConfirm,
            gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm),
            (e, c) => ((PlayerUIButtonSelectConfirmComponent)c).playerID));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, int>(
            Contexts.PlayerUIButtonSelectConfirmHeld,
            gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirmHeld),
            (e, c) => ((PlayerUIButtonSelectConfirmHeldComponent)c).playerID));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, int>(
            Contexts.PlayerUIButtonSelection,
            gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection),
            (e, c) => ((PlayerUIButtonSelectionComponent)c).playerID));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, UIInventorySubPanel>(
            Contexts.UIIsAnimatingPanel,
            gUI.GetGroup(GUIMatcher.UIIsAnimatingPanel),
            (e, c) => ((UIIsAnimatingPanelComponent)c).value));

        // Keyed by bool, so this splits panels into two sets: showing and not showing.
        gUI.AddEntityIndex(new Entitas.EntityIndex<global::GUIEntity, bool>(
            Contexts.UIPanelDisplayStatus,
            gUI.GetGroup(GUIMatcher.UIPanelDisplayStatus),
            (e, c) => ((UIPanelDisplayStatusComponent)c).isShowing));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, UIPanelFixedType>(
            Contexts.UIPanelFixed,
            gUI.GetGroup(GUIMatcher.UIPanelFixed),
            (e, c) => ((UIPanelFixedComponent)c).panelType));

        // Keyed by the panel instance, so each panel has at most one show-input-state entity.
        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, UIPanelBase>(
            Contexts.UIPanelShowInputState,
            gUI.GetGroup(GUIMatcher.UIPanelShowInputState),
            (e, c) => ((UIPanelShowInputStateComponent)c).panel));

        // A set index: one player may have several tooltips.
        gUI.AddEntityIndex(new Entitas.EntityIndex<global::GUIEntity, int>(
            Contexts.UITooltip,
            gUI.GetGroup(GUIMatcher.UITooltip),
            (e, c) => ((UITooltipComponent)c).playerID));

        // Allows one entity per upgrade panel type.
        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, UpgradePanel.UpgradePanelType>(
            Contexts.UpgradePanel,
            gUI.GetGroup(GUIMatcher.UpgradePanel),
            (e, c) => ((UpgradePanelComponent)c).upgradePanelType));

        gUI.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::GUIEntity, global::GameEntity>(
            Contexts.WorldDialogueMessageQueue,
            gUI.GetGroup(GUIMatcher.WorldDialogueMessageQueue),
            (e, c) => ((WorldDialogueMessageQueueComponent)c).speakerEntity));

        // A set index: many puzzle-piece UIs can point at one answer entity.
        gUI.AddEntityIndex(new Entitas.EntityIndex<global::GUIEntity, global::GameEntity>(
            Contexts.WorldPuzzlePieceUIOwner,
            gUI.GetGroup(GUIMatcher.WorldPuzzlePieceUIOwner),
            (e, c) => ((WorldPuzzlePieceUIOwner)c).puzzleAnswerEntity));

        // The input context indexes AudioSourceId apart from the audio context; keys are unique
        // only within input.
        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::InputEntity, uint>(
            Contexts.AudioSourceId,
            input.GetGroup(InputMatcher.AudioSourceId),
            (e, c) => ((AudioSourceIdComponent)c).value));

        // Each input axis index allows one entity per player ID.
        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::InputEntity, int>(
            Contexts.CameraPanInputAxis,
            input.GetGroup(InputMatcher.CameraPanInputAxis),
            (e, c) => ((CameraPanInputAxisComponent)c).playerId));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::InputEntity, int>(
            Contexts.InputAxis,
            input.GetGroup(InputMatcher.InputAxis),
            (e, c) => ((InputAxisComponent)c).playerId));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::InputEntity, int>(
            Contexts.InteractCommandUpdate,
            input.GetGroup(InputMatcher.InteractCommandUpdate),
            (e, c) => ((InteractCommandUpdateComponent)c).playerID));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::InputEntity, int>(
            Contexts.MapUIInputAxis,
            input.GetGroup(InputMatcher.MapUIInputAxis),
            (e, c) => ((MapUIInputAxisComponent)c).playerId));

        input.AddEntityIndex(new Entitas.PrimaryEntityIndex<global::InputEntity, int>(
            Contexts.MapUIInputZoomAxis,
            input.GetGroup(InputMatcher.MapUIInputZoomAxis),
            (e, c) => ((MapUIInputZoomAxisComponent)c).playerId));
    }
}

/// <summary>
/// Typed lookups over the indices above. GetEntityIndex throws for a name not registered in that
/// context, and the cast must match the generic types the index was registered with.
/// </summary>
public static class ContextsExtensions {

    /// <summary>
    /// Set lookups return an empty set when no entity has the key. The returned set is the index's
    /// own.
    /// </summary>
    public static System.Collections.Generic.HashSet<AIEntity> GetEntitiesWithAIEntity(this AIContext context, AIEntity value) {
        return ((Entitas.EntityIndex<AIEntity, AIEntity>)context.GetEntityIndex(Contexts.AIEntity)).GetEntities(value);
    }

    /// <summary>
    /// Primary lookups return null when no entity has the key.
    /// </summary>
    public static AIEntity GetEntityWithGameEntity(this AIContext context, GameEntity value) {
        return ((Entitas.PrimaryEntityIndex<AIEntity, GameEntity>)context.GetEntityIndex(Contexts.GameEntity)).GetEntity(value);
    }

    public static AIEntity GetEntityWithId(this AIContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<AIEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    public static AudioEntity GetEntityWithAudioSourceId(this AudioContext context, uint value) {
        return ((Entitas.PrimaryEntityIndex<AudioEntity, uint>)context.GetEntityIndex(Contexts.AudioSourceId)).GetEntity(value);
    }

    public static AudioEntity GetEntityWithAudioStack(this AudioContext context, uint stackID) {
        return ((Entitas.PrimaryEntityIndex<AudioEntity, uint>)context.GetEntityIndex(Contexts.AudioStack)).GetEntity(stackID);
    }

    public static AudioEntity GetEntityWithId(this AudioContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<AudioEntity, int>)context.GetEntityIndex(Contexts.Id)).GetEntity(value);
    }

    /// <summary>
    /// Two overloads share this name; the context the call is made on decides which index is
    /// searched.
    /// </summary>
    public static CombatEntity GetEntityWithCombatAgent(this CombatContext context, CombatAgent value) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, CombatAgent>)context.GetEntityIndex(Contexts.CombatAgent)).GetEntity(value);
    }

    public static GameEntity GetEntityWithCombatAgent(this GameContext context, CombatAgent value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, CombatAgent>)context.GetEntityIndex(Contexts.CombatAgent)).GetEntity(value);
    }

    public static GameEntity GetEntityWithDialogueSpeaker(this GameContext context, IDialogueSpeaker owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, IDialogueSpeaker>)context.GetEntityIndex(Contexts.DialogueSpeaker)).GetEntity(owner);
    }

    public static GameEntity GetEntityWithDockRepairBeacon(this GameContext context, GameEntity owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.DockRepairBeacon)).GetEntity(owner);
    }

    public static GameEntity GetEntityWithEquippedSpells(this GameContext context, GameEntity owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.EquippedSpells)).GetEntity(owner);
    }

    /// <summary>
    /// Shares its name with the GUIContext overload; each reads its own context's index.
    /// </summary>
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

    public static GameEntity GetEntityWithInteractCommandUpdate(this GameContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.InteractCommandUpdate)).GetEntity(playerID);
    }

    public static GameEntity GetEntityWithLifetimeTarget(this GameContext context, GameObject value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameObject>)context.GetEntityIndex(Contexts.LifetimeTarget)).GetEntity(value);
    }

    public static GameEntity GetEntityWithLocationData(this GameContext context, LocationData locationData) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, LocationData>)context.GetEntityIndex(Contexts.LocationData)).GetEntity(locationData);
    }

    public static GameEntity GetEntityWithMapIconDisplayLink(this GameContext context, GameEntity owner) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.MapIconDisplayLink)).GetEntity(owner);
    }

    public static GameEntity GetEntityWithMapMarkerWorldIndex(this GameContext context, int index) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.MapMarkerWorldIndex)).GetEntity(index);
    }

    public static GameEntity GetEntityWithMonsterDetector(this GameContext context, MonsterDetectorBehaviour value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, MonsterDetectorBehaviour>)context.GetEntityIndex(Contexts.MonsterDetector)).GetEntity(value);
    }

    public static GameEntity GetEntityWithOverrideCharacterGender(this GameContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.OverrideCharacterGender)).GetEntity(playerId);
    }

    public static GameEntity GetEntityWithPlayerId(this GameContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.PlayerId)).GetEntity(value);
    }

    public static GameEntity GetEntityWithPlayerSleepingSaveStone(this GameContext context, GameEntity player) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.PlayerSleepingSaveStone)).GetEntity(player);
    }

    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithPlayerVicinity(this GameContext context, GameEntity value) {
        return ((Entitas.EntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.PlayerVicinity)).GetEntities(value);
    }

    public static GameEntity GetEntityWithPuzzleAnswer(this GameContext context, PuzzleAnswerData puzzleAnswerData) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PuzzleAnswerData>)context.GetEntityIndex(Contexts.PuzzleAnswer)).GetEntity(puzzleAnswerData);
    }

    public static GameEntity GetEntityWithPuzzleLootLocation(this GameContext context, PuzzleAnswerData answerData) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PuzzleAnswerData>)context.GetEntityIndex(Contexts.PuzzleLootLocation)).GetEntity(answerData);
    }

    public static GameEntity GetEntityWithPuzzlePieceID(this GameContext context, PuzzlePieceID value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PuzzlePieceID>)context.GetEntityIndex(Contexts.PuzzlePieceID)).GetEntity(value);
    }

    public static GameEntity GetEntityWithReviveBeacon(this GameContext context, GameEntity revivableEntity) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.ReviveBeacon)).GetEntity(revivableEntity);
    }

    public static GameEntity GetEntityWithReviveBeaconReference(this GameContext context, GameEntity value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.ReviveBeaconReference)).GetEntity(value);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithGameEntityId(this GUIContext context, int value) {
        return ((Entitas.EntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.GameEntityId)).GetEntities(value);
    }

    public static GUIEntity GetEntityWithGunAmmoUI(this GUIContext context, GameEntity gunOwner) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, GameEntity>)context.GetEntityIndex(Contexts.GunAmmoUI)).GetEntity(gunOwner);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithInventoryItemPreviewStateTabType(this GUIContext context, GenericTabType tabType) {
        return ((Entitas.EntityIndex<GUIEntity, GenericTabType>)context.GetEntityIndex(Contexts.InventoryItemPreviewStateTabType)).GetEntities(tabType);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithInventoryItemPreviewStateSubCategoryTabType(this GUIContext context, GenericTabType subCategoryTabType) {
        return ((Entitas.EntityIndex<GUIEntity, GenericTabType>)context.GetEntityIndex(Contexts.InventoryItemPreviewStateSubCategoryTabType)).GetEntities(subCategoryTabType);
    }

    /// <summary>
    /// Keys are compared as ordinary strings, so case and whitespace must match exactly.
    /// </summary>
    public static GUIEntity GetEntityWithInventoryItemPreviewStateGUID(this GUIContext context, string GUID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, string>)context.GetEntityIndex(Contexts.InventoryItemPreviewStateGUID)).GetEntity(GUID);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithMapIconMapIconType(this GUIContext context, MapIconType mapIconType) {
        return ((Entitas.EntityIndex<GUIEntity, MapIconType>)context.GetEntityIndex(Contexts.MapIconMapIconType)).GetEntities(mapIconType);
    }

    public static GUIEntity GetEntityWithMapIconWorldCollider(this GUIContext context, Collider worldCollider) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, Collider>)context.GetEntityIndex(Contexts.MapIconWorldCollider)).GetEntity(worldCollider);
    }

    public static GUIEntity GetEntityWithPlayerUIButtonSelectConfirm(this GUIContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.PlayerUIButtonSelectConfirm)).GetEntity(playerID);
    }

    public static GUIEntity GetEntityWithPlayerUIButtonSelectConfirmHeld(this GUIContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.PlayerUIButtonSelectConfirmHeld)).GetEntity(playerID);
    }

    public static GUIEntity GetEntityWithPlayerUIButtonSelection(this GUIContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.PlayerUIButtonSelection)).GetEntity(playerID);
    }

    public static GUIEntity GetEntityWithUIIsAnimatingPanel(this GUIContext context, UIInventorySubPanel value) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UIInventorySubPanel>)context.GetEntityIndex(Contexts.UIIsAnimatingPanel)).GetEntity(value);
    }

    /// <summary>
    /// Pass true for showing panels and false for hidden ones.
    /// </summary>
    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithUIPanelDisplayStatus(this GUIContext context, bool isShowing) {
        return ((Entitas.EntityIndex<GUIEntity, bool>)context.GetEntityIndex(Contexts.UIPanelDisplayStatus)).GetEntities(isShowing);
    }

    public static GUIEntity GetEntityWithUIPanelFixed(this GUIContext context, UIPanelFixedType panelType) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UIPanelFixedType>)context.GetEntityIndex(Contexts.UIPanelFixed)).GetEntity(panelType);
    }

    public static GUIEntity GetEntityWithUIPanelShowInputState(this GUIContext context, UIPanelBase panel) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UIPanelBase>)context.GetEntityIndex(Contexts.UIPanelShowInputState)).GetEntity(panel);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithUITooltip(this GUIContext context, int playerID) {
        return ((Entitas.EntityIndex<GUIEntity, int>)context.GetEntityIndex(Contexts.UITooltip)).GetEntities(playerID);
    }

    public static GUIEntity GetEntityWithUpgradePanel(this GUIContext context, UpgradePanel.UpgradePanelType upgradePanelType) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, UpgradePanel.UpgradePanelType>)context.GetEntityIndex(Contexts.UpgradePanel)).GetEntity(upgradePanelType);
    }

    public static GUIEntity GetEntityWithWorldDialogueMessageQueue(this GUIContext context, GameEntity speakerEntity) {
        return ((Entitas.PrimaryEntityIndex<GUIEntity, GameEntity>)context.GetEntityIndex(Contexts.WorldDialogueMessageQueue)).GetEntity(speakerEntity);
    }

    public static System.Collections.Generic.HashSet<GUIEntity> GetEntitiesWithWorldPuzzlePieceUIOwner(this GUIContext context, GameEntity puzzleAnswerEntity) {
        return ((Entitas.EntityIndex<GUIEntity, GameEntity>)context.GetEntityIndex(Contexts.WorldPuzzlePieceUIOwner)).GetEntities(puzzleAnswerEntity);
    }

    public static InputEntity GetEntityWithAudioSourceId(this InputContext context, uint value) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, uint>)context.GetEntityIndex(Contexts.AudioSourceId)).GetEntity(value);
    }

    public static InputEntity GetEntityWithCameraPanInputAxis(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.CameraPanInputAxis)).GetEntity(playerId);
    }

    public static InputEntity GetEntityWithInputAxis(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.InputAxis)).GetEntity(playerId);
    }

    public static InputEntity GetEntityWithInteractCommandUpdate(this InputContext context, int playerID) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.InteractCommandUpdate)).GetEntity(playerID);
    }

    public static InputEntity GetEntityWithMapUIInputAxis(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.MapUIInputAxis)).GetEntity(playerId);
    }

    public static InputEntity GetEntityWithMapUIInputZoomAxis(this InputContext context, int playerId) {
        return ((Entitas.PrimaryEntityIndex<InputEntity, int>)context.GetEntityIndex(Contexts.MapUIInputZoomAxis)).GetEntity(playerId);
    }
}
