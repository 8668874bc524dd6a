public static class ConfigHelper {
    // Should either be the nakedMeleeWeapon or a weapon that has its WeaponConfig set explicitly.
    public static WeaponConfig GetWeaponConfig(this GameEntity weaponOwnerEntity) {
        // Leaves weapon null when no weapon is active, which falls through to the naked melee
        // config.
        weaponOwnerEntity.equippedItems.value.GetActiveWeapon(out var weapon);

        if (weapon != null && weapon.itemData.weaponConfig != null) {
            return weapon.itemData.weaponConfig;
        } else {
            return AddressableSingletonScriptableObject<GameConfig>.Instance.player.nakedMeleeWeapon.weaponConfig;
        }
    }

    public static WeaponAttacks.SwingConfig GetGunSpecialAmmoAttack(this GameEntity weaponOwnerEntity) {
        var weaponConfig = ConfigHelper.GetWeaponConfig(weaponOwnerEntity);
        if (weaponConfig == null) {
            // Weapon config not present, no special ammo attack.
            return null;
        }
        return weaponConfig.attacks.specialGunAmmoAttack;
    }

    public static WeaponAttacks.SwingConfig GetWeaponSwingConfig(this GameEntity weaponOwnerEntity, SwingCode weaponSwingCode) {
        var weaponConfig = ConfigHelper.GetWeaponConfig(weaponOwnerEntity);
        if (weaponConfig == null) {
            // Weapon config not present, can't attack.
            return null;
        }

        var weaponAttacks = weaponConfig.attacks;

        // Guns whose ammo is below the special ammo count use the special ammo attack.
        if (weaponConfig.weaponType == WeaponType.GUNS && 
            weaponOwnerEntity.gunAmmo.value.currValue < weaponOwnerEntity.gunAmmo.specialAmmoCount && 
            weaponOwnerEntity.gunAmmo.value.currValue >= 0) {
            return weaponAttacks.specialGunAmmoAttack;
        }

        var basicSwings = weaponAttacks.basicSwings;
        int swingIndex = (int)weaponSwingCode;
        // Swing codes 1 to 30 map to basicSwings indexes 0 to 29, e.g. code 3 picks
        // basicSwings[2]; 0, 31 and above, or codes past the list, fall through.
        if (swingIndex < 31 && swingIndex <= basicSwings.Count && swingIndex > 0) {
            return basicSwings[swingIndex - 1];
        }
        if (weaponSwingCode == SwingCode.DASH_ATTACK) {
            return weaponAttacks.dashAttack;
        }

        UnityEngine.Debug.LogError($"Invalid weaponSwingNumber {weaponSwingCode}");
        return null;
    }
}
