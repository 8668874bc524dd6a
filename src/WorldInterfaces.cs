/*
 * Contracts for world objects: collection on contact, tracking colliders across two sets, pooling
 * hooks, spawner culling with ready callbacks, interaction presses, sprite flicker, a death relay,
 * puzzle piece display, a string-keyed object table, swapping, and membership of a world grid
 * cell. Code can hold any of these objects through the interface alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public interface IAttackTell
{
	[SerializeField]
	GameObject attackTell { get; set; }
}

public interface ICollectible
{
	void DoOnCollide( Collider other );
	void DoOnCollect();
}

public interface IContinuousCollidable
{
	/// <summary>
	/// There are two collider sets, one named current and one named previous; the exit and swap
	/// methods below are declared next to them.
	/// </summary>
	HashSet<Collider> currCollidedColliders { get; }
	HashSet<Collider> prevCollidedColliders { get; }

	void DoProcessTriggerExits();
	void SwapCollidedBuffers();
}

public interface IGenericPoolable
{
	void PoolInit();
	void PoolCleanup();
}

public interface IGenericSpawnerTarget
{
	void MarkForCullDespawn( Action readyCallback );
	/// <summary>
	/// Only MarkForCullSpawn lets readyCallback default to null; MarkForCullDespawn must be given a
	/// callback.
	/// </summary>
	void MarkForCullSpawn( Action readyCallback = null );
	void MarkForImmediateDespawn();
}

public interface IInteractable
{
	void OnInteractPressed( GameEntity e );
	void OnInteractShortPressed( GameEntity e );
	void OnInteractLongPressed( GameEntity e );
}

public interface IInteractableListener
{
	void OnSourceTriggerEnter( InteractableBehaviour source, Collider other );
	void OnSourceTriggerExit( InteractableBehaviour source, Collider other );
	void OnSourceInteractTriggered( InteractableBehaviour source );
}

public interface ILifetimeExpireFlickerTarget
{
	IEnumerable<SpriteRenderer> GetFlickerVisualTargets();
	void RestoreFlicker();
}

public interface ILifetimeTracker
{
	Sigtrap.Relays.Relay<GameObject> OnDead { get; }
}

public interface IPuzzlePiece
{
	void ShowReset( bool playAnim, Action callback );
	void ShowValid( Action callback = null );
	void ShowDisabled( bool playAnim, Action callback = null );
}

public interface IRuntimeTable
{
	void Add( string key, GameObject val );
	GameObject Get( string key );
	void Remove( string key );
	/// <summary>
	/// Unlike Remove, CheckAndRemove also takes the GameObject, so a call can name the object as
	/// well as the key.
	/// </summary>
	void CheckAndRemove( string key, GameObject val );
}

public interface ISwappable<T>
{
	void Swap( T obj, T otherObj );
}

/// <summary>
/// Extends ISwappable&lt;AudioSource&gt;, so an implementer must also provide Swap(AudioSource,
/// AudioSource) next to the immediate and silent variants.
/// </summary>
public interface ISwappableAudio : ISwappable<AudioSource>
{
	void SwapImmediate( AudioSource source, AudioSource otherSource );
	void SwapSilently( AudioSource source, AudioSource otherSource );
}

public interface IWorldGridCellElement
{
	WorldGridCell cell { get; set; }

	Vector3 GetPosition();
	void OnGridCellBecameActive();
	void OnGridCellBecameInactive();
	void OnGridCellReset();
}
