/*
 * Refuses a confirm when the cell's equipment cannot afford the next level or that level would
 * exceed EquipmentMaxLevel (cap 10 at level 10: 11 > 10 refuses); a cell without cached equipment
 * always allows it.
 */
using UnityEngine;

public class UpgradeEquipmentGridCell : EquipmentGridCell {
	protected override bool CanSelectConfirm(int playerIndex, bool isMouseInput) {
		if(cachedEquipment != null) {
			if(!cachedEquipment.CanAffordUpgradeAtLevel(cachedEquipment.level.currValue + 1)) {
				return false;
			}

			int globalMaxLevel = AddressableSingletonScriptableObject<GameConfig>.Instance.development.EquipmentMaxLevel;
			if(cachedEquipment.level.currValue + 1 > globalMaxLevel) {
				return false;
			}
		}

		return true;
	}
}
