/*
 * Defines the callbacks that listeners implement to be told of entity events, one interface for
 * each event. Each method receives the entity that raised the event first, then the new value or
 * other details. The OnDestroyed methods take different entity types, so one class can implement
 * several of them as overloads.
 */
using Entitas;

public interface IAnyActiveWeaponChangedEventListener
{
	/// <summary>
	/// The owner entity and the Equipment weapon are passed next to the entity that raised the
	/// event.
	/// </summary>
	void OnAnyActiveWeaponChangedEvent( GameEntity entity, GameEntity owner, Equipment weapon );
}

public interface IAnyInputSystemTypeListener
{
	void OnAnyInputSystemType( InputEntity entity, InputSystemType value );
}

public interface IAnyShipEnterBlockedListener
{
	void OnAnyShipEnterBlocked( GameEntity entity );
}

/// <summary>
/// Paired with IAnyShipEnterBlockedListener and gets only the entity, with no value.
/// </summary>
public interface IAnyShipEnterBlockedRemovedListener
{
	void OnAnyShipEnterBlockedRemoved( GameEntity entity );
}

public interface IAnyUpdatedManaEventListener
{
	/// <summary>
	/// Gets the mana value both before and after the change on a CombatEntity; for example, 10 then
	/// 7 means 3 was spent.
	/// </summary>
	void OnAnyUpdatedManaEvent( CombatEntity entity, int prevValue, int newValue );
}

public interface IAudioDestroyedListener
{
	void OnDestroyed( AudioEntity entity );
}

public interface ICombatDestroyedListener
{
	void OnDestroyed( CombatEntity entity );
}

public interface ICrystalListener
{
	/// <summary>
	/// Crystal, experience and gold all deliver a ValueGauge from a GameStateEntity.
	/// </summary>
	void OnCrystal( GameStateEntity entity, ValueGauge value );
}

public interface IExperienceListener
{
	void OnExperience( GameStateEntity entity, ValueGauge value );
}

public interface IFrameworkDestroyedListener
{
	void OnDestroyed( FrameworkEntity entity );
}

public interface IGUIDestroyedListener
{
	void OnDestroyed( GUIEntity entity );
}

public interface IGameDestroyedListener
{
	void OnDestroyed( GameEntity entity );
}

public interface IGameStateDestroyedListener
{
	void OnDestroyed( GameStateEntity entity );
}

public interface IGoldListener
{
	void OnGold( GameStateEntity entity, ValueGauge value );
}

public interface IGunReloadProgressListener
{
	void OnGunReloadProgress( GameEntity entity, float progress );
}

public interface IInputDestroyedListener
{
	void OnDestroyed( InputEntity entity );
}

public interface IInputStackListener
{
	void OnInputStack( InputEntity entity, InputStack value );
}

public interface IKilledListener
{
	void OnKilled( GameEntity entity );
}

public interface ILevelListener
{
	void OnLevel( GameStateEntity entity, int value );
}

public interface INotEnoughGunAmmoEventListener
{
	void OnNotEnoughGunAmmoEvent( GameEntity entity );
}

public interface IPlayerIdListener
{
	void OnPlayerId( GameEntity entity, int value );
}

public interface IPlayerIdRemovedListener
{
	void OnPlayerIdRemoved( GameEntity entity );
}

public interface IPlayerUIButtonSelectConfirmHeldListener
{
	void OnPlayerUIButtonSelectConfirmHeld( GUIEntity entity, int playerID, UIButton button );
}

public interface IPlayerUIButtonSelectConfirmListener
{
	/// <summary>
	/// The denied flag lets a listener tell a refused confirm apart from an accepted one for the
	/// same player and button.
	/// </summary>
	void OnPlayerUIButtonSelectConfirm( GUIEntity entity, int playerID, UIButton button, bool isMouseInput, bool denied );
}

public interface IPlayerUIButtonSelectionListener
{
	void OnPlayerUIButtonSelection( GUIEntity entity, int playerID, UIButton button, bool isMouseInput );
}

public interface ISceneChangeStatusListener
{
	void OnSceneChangeStatus( FrameworkEntity entity, SceneChangeStatus status );
}

public interface IUIButtonHeldConfirmedNormalizedSampleListener
{
	void OnUIButtonHeldConfirmedNormalizedSample( GUIEntity entity, float value );
}

public interface IUICommandListener
{
	/// <summary>
	/// The repeating flag and isMouseInput come alongside the input type id and the player entity.
	/// </summary>
	void OnUICommand( GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating );
}

public interface IUICommandReleasedListener
{
	void OnUICommandReleased( GUIEntity entity, int inputTypeID, GameEntity player, bool isMouseInput );
}

public interface IUIInventoryTabLinkListener
{
	void OnUIInventoryTabLink( GUIEntity entity, UITabBtn tabBtn );
}

public interface IUIPanelDisplayStatusListener
{
	void OnUIPanelDisplayStatus( GUIEntity entity, bool isShowing );
}

public interface IUpdatedGunAmmoListener
{
	/// <summary>
	/// Gets the previous, new and maximum ammo, so a listener can show both the change and how full
	/// the gun is.
	/// </summary>
	void OnUpdatedGunAmmo( GameEntity entity, int prevValue, int newValue, int maxValue );
}

public interface IWorldDestroyedListener
{
	void OnDestroyed( WorldEntity entity );
}
