using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

/// <summary>
/// Remove the gun ammo UI when the gun owner no longer has a gun.
/// </summary>
[Game]
public class DetachGunAmmoUI : ReactiveSystem<GameEntity>
{
	public DetachGunAmmoUI(Contexts contexts) : base(contexts.game)
	{
    }

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity entity in entities)
		{
			GameEntity gunOwner = null;
			if (entity.hasEquipmentChangedEvent)
			{
				gunOwner = entity.equipmentChangedEvent.owner;
			} else
			{
				// A ship or player character losing its flag is its own owner.
				gunOwner = entity;
			}
			if (entity.isShipSpecialAmmoCapacityUpdatedEvent)
			{
				// The special ammo event always targets the player ship, overriding the owner set
				// above.
				gunOwner = Contexts.sharedInstance.game.playerShipEntity;
				entity.isDestroyed = true;
			}
			DetachGunAmmoUIHelper(gunOwner);
		}
	}

	private void DetachGunAmmoUIHelper(GameEntity gunOwner)
	{
		if (gunOwner == null)
		{
			return;
        }
		// The ammo UI is found by its owner, since a ship or player character losing its flag loses
		// all its components, its id too.
		GUIEntity gUIEntity = Contexts.sharedInstance.gUI.GetEntityWithGunAmmoUI(gunOwner);
		if (gUIEntity != null)
		{
			if (gUIEntity.hasRectTransform)
			{
				GunAmmoUI gunAmmoUI = gUIEntity.rectTransform.value.GetComponent<GunAmmoUI>();
				if (gunAmmoUI)
				{
					// Each listener is removed only if it is present, so a partly wired UI can
					// still be detached.
					if (gunOwner.hasUpdatedGunAmmoListener)
					{
						gunOwner.RemoveUpdatedGunAmmoListener(gunAmmoUI);
					}
					if (gunOwner.hasGunReloadProgressListener)
					{
						gunOwner.RemoveGunReloadProgressListener(gunAmmoUI);
					}
					if (gunOwner.hasNotEnoughGunAmmoEventListener)
					{
						gunOwner.RemoveNotEnoughGunAmmoEventListener(gunAmmoUI);
					}
					gunAmmoUI.DestroyGunAmmoFillBars();
					gUIEntity.isDestroyed = true;
				}
			}
		}
	}

    protected override bool Filter(GameEntity entity)
    {
		if (entity.hasEquipmentChangedEvent)
		{
			if (entity.equipmentChangedEvent.owner == null || !entity.equipmentChangedEvent.owner.hasEquippedItems)
			{
				return false;
			}
			IEnumerable<Equipment> equipmentList = entity.equipmentChangedEvent.owner.equippedItems.value.GetEquipmentList();
			foreach (Equipment equipment in equipmentList)
			{
				// Check if we still have any guns in our hand
				if (equipment.itemData.weaponType == WeaponType.GUNS)
				{
					// Any gun still equipped, in any slot, keeps the UI.
					return false;
				}
			}
		}
		// Non-equipment triggers always pass.
		return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(
			GameMatcher.PlayerShip.Removed(),
			GameMatcher.PlayerCharacter.Removed(),
			GameMatcher.ShipSpecialAmmoCapacityUpdatedEvent.Added()
			);
	}
}
