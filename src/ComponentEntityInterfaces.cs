/*
 * Sets out, for each component an entity can carry, the typed members through which code reads and
 * changes that component. Value components get a getter, a has-flag and Add, Replace and Remove
 * methods whose parameters match the component's fields. Tag components get only one read-write
 * is-flag. Because these are interfaces, code written against one of them can act on any entity
 * type that implements it, whatever context it belongs to. The using directives bring in the
 * Unity, relay and project types that appear in the parameter lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;
using ProjectStar;
using Core;

/// <summary>
/// Tag pattern: the component is either present or absent, so a single bool property both reads and
/// sets it, and there are no Add or Remove methods.
/// </summary>
public interface IAoeCastingHitEntity
{
	bool isAoeCastingHit { get; set; }
}

/// <summary>
/// Value pattern: aoeColliderType returns the component, hasAoeColliderType tells whether one is
/// attached, Add and Replace take its one AoeColliderType value, and Remove takes nothing.
/// </summary>
public interface IAoeColliderTypeEntity
{
	AoeColliderTypeComponent aoeColliderType { get; }
	bool hasAoeColliderType { get; }

	void AddAoeColliderType( AoeColliderType newValue );
	void ReplaceAoeColliderType( AoeColliderType newValue );
	void RemoveAoeColliderType();
}

public interface IAoeCollisionEntity
{
	bool isAoeCollision { get; set; }
}

public interface IAoeInfoEntity
{
	AoeInfoComponent aoeInfo { get; }
	bool hasAoeInfo { get; }

	void AddAoeInfo( AoeInfo newValue );
	void ReplaceAoeInfo( AoeInfo newValue );
	void RemoveAoeInfo();
}

public interface IAoeTickEntity
{
	bool isAoeTick { get; set; }
}

/// <summary>
/// A separate tag from IAoeTickEntity, so an entity can carry either one, both or neither.
/// </summary>
public interface IAoeTickingHitEntity
{
	bool isAoeTickingHit { get; set; }
}

public interface IAttackEventInfoEntity
{
	AttackEventInfoComponent attackEventInfo { get; }
	bool hasAttackEventInfo { get; }

	void AddAttackEventInfo( AttackEventInfo newValue );
	void ReplaceAttackEventInfo( AttackEventInfo newValue );
	void RemoveAttackEventInfo();
}

public interface IAudioSourceEntity
{
	AudioSourceComponent audioSource { get; }
	bool hasAudioSource { get; }

	void AddAudioSource( AudioSource newValue );
	void ReplaceAudioSource( AudioSource newValue );
	void RemoveAudioSource();
}

/// <summary>
/// Holds a uint id that is separate from the AudioSource reference in IAudioSourceEntity, so an
/// entity can carry either one without the other.
/// </summary>
public interface IAudioSourceIdEntity
{
	AudioSourceIdComponent audioSourceId { get; }
	bool hasAudioSourceId { get; }

	void AddAudioSourceId( uint newValue );
	void ReplaceAudioSourceId( uint newValue );
	void RemoveAudioSourceId();
}

public interface ICombatAgentEntity
{
	CombatAgentComponent combatAgent { get; }
	bool hasCombatAgent { get; }

	void AddCombatAgent( CombatAgent newValue );
	void ReplaceCombatAgent( CombatAgent newValue );
	void RemoveCombatAgent();
}

/// <summary>
/// Add and Replace take a whole List&lt;CombatAgent&gt;, and no member adds or removes a single
/// agent.
/// </summary>
public interface ICombatAgentListEntity
{
	CombatAgentListComponent combatAgentList { get; }
	bool hasCombatAgentList { get; }

	void AddCombatAgentList( List<CombatAgent> newList );
	void ReplaceCombatAgentList( List<CombatAgent> newList );
	void RemoveCombatAgentList();
}

public interface ICombatLogEntity
{
	CombatLogComponent combatLog { get; }
	bool hasCombatLog { get; }

	void AddCombatLog( CombatLog newValue );
	void ReplaceCombatLog( CombatLog newValue );
	void RemoveCombatLog();
}

/// <summary>
/// Unlike most contracts here, Add and Replace take two values, the source GameEntity and the
/// CombatProxyAgent, so both must be supplied on every call.
/// </summary>
public interface ICombatProxyAgentEntity
{
	CombatProxyAgentComponent combatProxyAgent { get; }
	bool hasCombatProxyAgent { get; }

	void AddCombatProxyAgent( GameEntity newSourceEntity, CombatProxyAgent newValue );
	void ReplaceCombatProxyAgent( GameEntity newSourceEntity, CombatProxyAgent newValue );
	void RemoveCombatProxyAgent();
}

public interface ICulledVisualsEntity
{
	bool isCulledVisuals { get; set; }
}

public interface IDestroyedEntity
{
	bool isDestroyed { get; set; }
}

public interface IDirectionEntity
{
	DirectionComponent direction { get; }
	bool hasDirection { get; }

	void AddDirection( Vector3 newValue );
	void ReplaceDirection( Vector3 newValue );
	void RemoveDirection();
}

/// <summary>
/// Player and enemy allegiance are two independent tags, each set through its own bool.
/// </summary>
public interface IEnemyAllegianceEntity
{
	bool isEnemyAllegiance { get; set; }
}

public interface IEnemyOwnedProxyEntity
{
	bool isEnemyOwnedProxy { get; set; }
}

public interface IFadeDurationEntity
{
	FadeDurationComponent fadeDuration { get; }
	bool hasFadeDuration { get; }

	void AddFadeDuration( float newValue );
	void ReplaceFadeDuration( float newValue );
	void RemoveFadeDuration();
}

public interface IGameEntityIdEntity
{
	GameEntityIdComponent gameEntityId { get; }
	bool hasGameEntityId { get; }

	void AddGameEntityId( int newValue );
	void ReplaceGameEntityId( int newValue );
	void RemoveGameEntityId();
}

public interface IHitTargetEntity
{
	bool isHitTarget { get; set; }
}

/// <summary>
/// This int is separate from the one in IGameEntityIdEntity, and each has its own Add, Replace and
/// Remove calls.
/// </summary>
public interface IIdEntity
{
	IdComponent id { get; }
	bool hasId { get; }

	void AddId( int newValue );
	void ReplaceId( int newValue );
	void RemoveId();
}

public interface IInactiveEntity
{
	bool isInactive { get; set; }
}

public interface IInputStateCommandEntity
{
	InputStateCommandComponent inputStateCommand { get; }
	bool hasInputStateCommand { get; }

	/// <summary>
	/// newState is nullable, so a command can be stored with no state; Replace must be given both
	/// values again.
	/// </summary>
	void AddInputStateCommand( InputStateCommand newValue, InputState? newState );
	void ReplaceInputStateCommand( InputStateCommand newValue, InputState? newState );
	void RemoveInputStateCommand();
}

public interface IIntCounterEntity
{
	IntCounterComponent intCounter { get; }
	bool hasIntCounter { get; }

	void AddIntCounter( int newValue );
	void ReplaceIntCounter( int newValue );
	void RemoveIntCounter();
}

public interface IInteractCommandEntity
{
	InteractCommandComponent interactCommand { get; }
	bool hasInteractCommand { get; }

	/// <summary>
	/// All four fields are set in one call, so changing only the processed flag still means passing
	/// the lifetime, press mode and input action id again to Replace.
	/// </summary>
	void AddInteractCommand( float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID );
	void ReplaceInteractCommand( float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID );
	void RemoveInteractCommand();
}

public interface IInteractCommandUpdateEntity
{
	InteractCommandUpdateComponent interactCommandUpdate { get; }
	bool hasInteractCommandUpdate { get; }

	/// <summary>
	/// The player id, completion value, time held and validity all travel together, as with
	/// IInteractCommandEntity.
	/// </summary>
	void AddInteractCommandUpdate( int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid );
	void ReplaceInteractCommandUpdate( int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid );
	void RemoveInteractCommandUpdate();
}

public interface IManaEntity
{
	ManaComponent mana { get; }
	bool hasMana { get; }

	void AddMana( ValueGauge newValue );
	void ReplaceMana( ValueGauge newValue );
	void RemoveMana();
}

public interface IOnReviveCallbackEntity
{
	OnReviveCallbackComponent onReviveCallback { get; }
	bool hasOnReviveCallback { get; }

	/// <summary>
	/// The value is a Relay from Sigtrap.Relays, so the component holds the event object itself and
	/// not a single handler.
	/// </summary>
	void AddOnReviveCallback( Relay newValue );
	void ReplaceOnReviveCallback( Relay newValue );
	void RemoveOnReviveCallback();
}

public interface IPlayerAllegianceEntity
{
	bool isPlayerAllegiance { get; set; }
}

public interface IPlayerOwnedProxyEntity
{
	bool isPlayerOwnedProxy { get; set; }
}

public interface IPlayingAudioEntityEntity
{
	PlayingAudioEntityComponent playingAudioEntity { get; }
	bool hasPlayingAudioEntity { get; }

	/// <summary>
	/// Stores the played entity as an int id and not as a GameEntity reference.
	/// </summary>
	void AddPlayingAudioEntity( int newPlayedEntityID );
	void ReplacePlayingAudioEntity( int newPlayedEntityID );
	void RemovePlayingAudioEntity();
}

public interface IPositionAttachEntity
{
	PositionAttachComponent positionAttach { get; }
	bool hasPositionAttach { get; }

	/// <summary>
	/// A Transform and a Vector3 offset are set together in every Add or Replace call.
	/// </summary>
	void AddPositionAttach( Transform newTarget, Vector3 newOffset );
	void ReplacePositionAttach( Transform newTarget, Vector3 newOffset );
	void RemovePositionAttach();
}

public interface IPositionEntity
{
	PositionComponent position { get; }
	bool hasPosition { get; }

	void AddPosition( Vector3 newValue );
	void ReplacePosition( Vector3 newValue );
	void RemovePosition();
}

public interface IProjectileInfoEntity
{
	ProjectileInfoComponent projectileInfo { get; }
	bool hasProjectileInfo { get; }

	void AddProjectileInfo( ProjectileInfo newValue );
	void ReplaceProjectileInfo( ProjectileInfo newValue );
	void RemoveProjectileInfo();
}

public interface IProjectileReferenceEntity
{
	ProjectileReferenceComponent projectileReference { get; }
	bool hasProjectileReference { get; }

	void AddProjectileReference( GameEntity newValue );
	void ReplaceProjectileReference( GameEntity newValue );
	void RemoveProjectileReference();
}

/// <summary>
/// The allies, enemies and self target tags are three independent bools, so any combination of them
/// can be set at the same time.
/// </summary>
public interface IProxyTargetAlliesEntity
{
	bool isProxyTargetAllies { get; set; }
}

public interface IProxyTargetEnemiesEntity
{
	bool isProxyTargetEnemies { get; set; }
}

public interface IProxyTargetSelfEntity
{
	bool isProxyTargetSelf { get; set; }
}

public interface IShipCannonAttackConfigEntity
{
	ShipCannonAttackConfigComponent shipCannonAttackConfig { get; }
	bool hasShipCannonAttackConfig { get; }

	void AddShipCannonAttackConfig( ShipCannonAttackConfig newValue );
	void ReplaceShipCannonAttackConfig( ShipCannonAttackConfig newValue );
	void RemoveShipCannonAttackConfig();
}

public interface IShipSpecialAttackConfigEntity
{
	ShipSpecialAttackConfigComponent shipSpecialAttackConfig { get; }
	bool hasShipSpecialAttackConfig { get; }

	/// <summary>
	/// Takes the same ShipCannonAttackConfig type as IShipCannonAttackConfigEntity, so both
	/// components carry values of one config type.
	/// </summary>
	void AddShipSpecialAttackConfig( ShipCannonAttackConfig newValue );
	void ReplaceShipSpecialAttackConfig( ShipCannonAttackConfig newValue );
	void RemoveShipSpecialAttackConfig();
}

public interface ISourceEntity
{
	SourceComponent source { get; }
	bool hasSource { get; }

	void AddSource( GameEntity newValue );
	void ReplaceSource( GameEntity newValue );
	void RemoveSource();
}

/// <summary>
/// Holds a Unity Transform, unlike ISourceEntity, which holds a GameEntity.
/// </summary>
public interface ISourceTransformEntity
{
	SourceTransformComponent sourceTransform { get; }
	bool hasSourceTransform { get; }

	void AddSourceTransform( Transform newValue );
	void ReplaceSourceTransform( Transform newValue );
	void RemoveSourceTransform();
}

public interface ISpawnTableItemEntity
{
	SpawnTableItemComponent spawnTableItem { get; }
	bool hasSpawnTableItem { get; }

	void AddSpawnTableItem( SpawnTableItem newValue );
	void ReplaceSpawnTableItem( SpawnTableItem newValue );
	void RemoveSpawnTableItem();
}

public interface ITargetEntity
{
	TargetComponent target { get; }
	bool hasTarget { get; }

	void AddTarget( GameEntity newValue );
	void ReplaceTarget( GameEntity newValue );
	void RemoveTarget();
}

public interface ITargetListEntity
{
	TargetListComponent targetList { get; }
	bool hasTargetList { get; }

	void AddTargetList( List<GameEntity> newList );
	void ReplaceTargetList( List<GameEntity> newList );
	void RemoveTargetList();
}

public interface ITargetPositionEntity
{
	TargetPositionComponent targetPosition { get; }
	bool hasTargetPosition { get; }

	void AddTargetPosition( Vector3 newValue );
	void ReplaceTargetPosition( Vector3 newValue );
	void RemoveTargetPosition();
}

public interface ITargetTransformEntity
{
	TargetTransformComponent targetTransform { get; }
	bool hasTargetTransform { get; }

	void AddTargetTransform( Transform newValue );
	void ReplaceTargetTransform( Transform newValue );
	void RemoveTargetTransform();
}

public interface ITimedBuffEntity
{
	TimedBuffComponent timedBuff { get; }
	bool hasTimedBuff { get; }

	/// <summary>
	/// The buff list and a Relay&lt;BuffEventType&gt; are given together, so Replace needs both
	/// even when only the list changes.
	/// </summary>
	void AddTimedBuff( List<CombatTimedBuff> newList, Relay<BuffEventType> newBuffRelay );
	void ReplaceTimedBuff( List<CombatTimedBuff> newList, Relay<BuffEventType> newBuffRelay );
	void RemoveTimedBuff();
}

public interface ITimerCallbackEntity
{
	TimerCallbackComponent timerCallback { get; }
	bool hasTimerCallback { get; }

	/// <summary>
	/// Holds a whole list of TimerCallbackInfo, and each Add or Replace call passes the full table.
	/// </summary>
	void AddTimerCallback( List<TimerCallbackInfo> newInfoTable );
	void ReplaceTimerCallback( List<TimerCallbackInfo> newInfoTable );
	void RemoveTimerCallback();
}

public interface ITimerEntity
{
	TimerComponent timer { get; }
	bool hasTimer { get; }

	/// <summary>
	/// The single float passed in is stored as the elapsed time.
	/// </summary>
	void AddTimer( float newElapsed );
	void ReplaceTimer( float newElapsed );
	void RemoveTimer();
}

public interface ITransformEntity
{
	/// <summary>
	/// transform returns the TransformComponent wrapper, while Add and Replace take the Unity
	/// Transform that it holds.
	/// </summary>
	TransformComponent transform { get; }
	bool hasTransform { get; }

	void AddTransform( Transform newValue );
	void ReplaceTransform( Transform newValue );
	void RemoveTransform();
}
