/*
 * Grid cell that toggles an equipment item in the player's magic mirror set when it is confirmed.
 * If the cached item is already in the set it is unequipped, otherwise it is equipped. In both
 * cases the player gets a tint and a spawned effect, which is then snapped to the player's
 * front-facing sprite. The base confirmation runs afterwards, and CanSelectConfirm allows
 * confirmation unconditionally.
 */
using PrimeTween;
using UnityEngine;

public class MagicMirrorGridCell : EquipmentGridCell {
    public override void SelectConfirm(int playerIndex, bool isMouseInput) {
        if (this.cachedEquipment != null) {
            var e = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerIndex);
            var mirrorEquipments = e.magicMirrorEquippedItems.value;

            if (mirrorEquipments.Contains(this.cachedEquipment)) {
                mirrorEquipments.UnequipMagicMirrorEquipment(this.cachedEquipment, playerIndex, true);
                GameConfig.Instance.player.magicMirrorToggleTint.CastTint(e);
                var sp = GameConfig.Instance.player.magicMirrorUnequipVfx.Spawn(e.transform.value.position, e, VFXSpawnPosition.SpriteMain);
                
                SnapVFXHelper(sp, e);
            } else {
                mirrorEquipments.EquipMagicMirrorEquipment(this.cachedEquipment, playerIndex, true);
                
                GameConfig.Instance.player.magicMirrorToggleTint.CastTint(e);
                var sp = GameConfig.Instance.player.magicMirrorEquipVfx.Spawn(e.transform.value.position, e, VFXSpawnPosition.SpriteMain);
                
                SnapVFXHelper(sp, e);
            }
        }

        base.SelectConfirm(playerIndex, isMouseInput);
    }

    void SnapVFXHelper(System.Collections.Generic.IEnumerable<GameObject> spawnedVFXTable, GameEntity playerEntity) {
        // Without an art prefab reference the effects keep the position they were spawned at.
        if(playerEntity.artPrefabReference == null)
            return;

        foreach (var sp in spawnedVFXTable) {
            sp.transform.position = playerEntity.artPrefabReference.value.frontFacingSprites.transform.position;
        }
    }

    protected override bool CanSelectConfirm(int playerIndex, bool isMouseInput) {
        return true;
    }
}
