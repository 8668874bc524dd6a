using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using ProjectStar.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Create UI for player and enemy ship gun if they have them.
/// </summary>
[Game]
public class AttachGunAmmoUI : ReactiveSystem<GameEntity>
{
	private GUIContext GUIContextRef;
	private IGroup<GameEntity> allGunOwners;

	public AttachGunAmmoUI(Contexts contexts) : base(contexts.game)
	{
		GUIContextRef = contexts.gUI;
		allGunOwners = Contexts.sharedInstance.game.GetGroup(GameMatcher.GunAmmo);
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity entity in entities)
		{
			// If equipmentChangedEvent is triggered and the AttachGunAmmoUI has not been created, create it
			if (entity.hasEquipmentChangedEvent)
			{ 
				GameEntity gunOwner = entity.equipmentChangedEvent.owner;
				AttachGunAmmoUIHelper(gunOwner);
			} else
            {
				// This occur when the player re-entry the stage
				// Since we do not remove the GunAmmo capacity and the AmmoUI
				// We need to re-add both units
				foreach (GameEntity gunOwner in allGunOwners)
                {
					AttachGunAmmoUIHelper(gunOwner);
				}
            }

			// This event entity only exists to trigger the system, so it is destroyed once
			// handled.
			if (entity.isShipSpecialAmmoCapacityUpdatedEvent)
			{
				entity.isDestroyed = true;
			}
		}
	}

	private void AttachGunAmmoUIHelper(GameEntity gunOwner)
	{
		if (gunOwner == null)
		{
			return;
		}
		// Skip if there is already GUIEntity linked to gun owner
		if (Contexts.sharedInstance.gUI.GetEntityWithGunAmmoUI(gunOwner) != null)
		{
			return;
		}

		// The null check above already returned, so only the player-character test matters here;
		// players carry GunAmmo even without a gun, so the equipped ranged weapon decides.
		if (gunOwner != null && gunOwner.isPlayerCharacter)
		{
			// For player, only enable when the player equipped a gun. Otherwise always return
			// Since every player have the gun component to make firebullet function effective.
			gunOwner.equippedItems.value.GetEquipment(EquipmentPartType.WEAPON_RANGED, out Equipment weaponEquip);
			if (weaponEquip == null || weaponEquip.itemData.weaponType != WeaponType.GUNS)
			{
				// Player is not equipping a gun
				return;
            }
		}

		// All others, create always.
		if (!gunOwner.hasGunAmmo)
		{
			return;
		}
		// The UI is parented to the world anchor canvas, so it follows screen space rather than
		// living in the world.
		Canvas canvas = GUIContextRef.worldAnchorEntity.canvas.value; // worldAnchorEntity is a Canvas, not World Space
		string gameObjectName = gunOwner.isPlayerShip ? "ShipAmmoUI" : "GunAmmoUI";
		GameObject gameObject = GameObjectManager.Instance.Spawn(gameObjectName);
		gameObject.gameObject.SetActive(true);
		gameObject.transform.SetParent(canvas.transform);
		GunAmmoComponent gunAmmo = gunOwner.gunAmmo;
		GunAmmoUI gunAmmoUI = gameObject.GetComponent<GunAmmoUI>();
		if (gunAmmoUI)
		{
			Vector3 uiOffset = new Vector3();
			// Priority 1 is the default; the player ship uses 100 so its ammo UI outranks the
			// others.
			int priority = 1;
			if (gunOwner.isPlayerShip)
			{
				// Player ship take higher priority
				uiOffset = GameConfig.Instance.player.shipConfig.shipAttachAmmoUIOffset;
				priority = 100;
			}
			gunAmmoUI.LinkGunOwner(gunOwner, priority, uiOffset);
			gunOwner.AddUpdatedGunAmmoListener(gunAmmoUI);
			gunOwner.AddGunReloadProgressListener(gunAmmoUI);
			gunOwner.AddNotEnoughGunAmmoEventListener(gunAmmoUI);
			ValueGauge valueGauge = gunAmmo.value;
			var currValue = valueGauge.currValue;
			var maxValue = valueGauge.maxValue;
			// Fill bars must exist before the first update, which passes the current value as both
			// previous and new so nothing animates.
			gunAmmoUI.CreateGunAmmoFillBars(currValue, maxValue);
			gunAmmoUI.OnUpdatedGunAmmo(gunOwner, currValue, currValue, maxValue);
		}
	}

    protected override bool Filter(GameEntity entity)
    {
		if (entity.hasEquipmentChangedEvent)
		{
			GameEntity owner = entity.equipmentChangedEvent.owner;
			// Skip if the gun owner already has its ammo UI
			if (owner != null && Contexts.sharedInstance.gUI.GetEntityWithGunAmmoUI(owner) != null)
			{
				return false;
			}
			// Skip if there is no owner or it has no equipped items.
			if (owner == null || !owner.hasEquippedItems)
			{
				return false;
			}
			if (entity.equipmentChangedEvent.equippedEquipment != null)
			{
				Equipment equippedEquipment = entity.equipmentChangedEvent.equippedEquipment;
				if (equippedEquipment.itemData.weaponType == WeaponType.GUNS)
				{
					return true;
				}
			}
		}
		// Everything not rejected above passes, including non-gun equipment changes; the helper
		// re-checks the gun itself.
		return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		// Removal of the special ammo capacity event also triggers a re-attach, while
		// DetachGunAmmoUI reacts to its addition.
		return context.CreateCollector(
			GameMatcher.EquipmentChangedEvent.Added(),
			GameMatcher.RespawnPlayersEvent.Added(),
			// When player re-entry the stage, the GunAmmo capacity and the AmmoUI are not removed
			// We need to re-add both units
			GameMatcher.PlayerShip.Added(),
			GameMatcher.ShipSpecialAmmoCapacityUpdatedEvent.Removed()
			);
	}
}
