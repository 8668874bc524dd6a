/*
 * Addressable singleton asset that maps each zone to skin data for gold, experience, magic
 * crystals, barrels and seven kinds of chest. It also keeps per-zone sprite atlas lists. The gold,
 * exp and barrel getters look up a zone in their table and return null when the zone is absent.
 * The chest getter first switches on chest type to pick a table. Squid chests are the exception:
 * they ignore the zone and read one fixed field on the singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class SkinInfoData : AddressableSingletonScriptableObject<SkinInfoData>
{
    /// <summary>
    /// Pairs a zone with a sprite atlas. The constructor leaves customZoneIdentifierName unset.
    /// </summary>
    [System.Serializable]
    public class ZoneAtlasInfo
    {
        public ZoneType zone;
        public SpriteAtlas spriteAtlas;
        public string customZoneIdentifierName;

        public ZoneAtlasInfo(ZoneType zoneValue, SpriteAtlas spriteAtlasValue)
        {
            zone = zoneValue;
            spriteAtlas = spriteAtlasValue;
        }
    }

    [System.Serializable]
    public class GoldSkinInfoDict : UnitySerializedDictionary<ZoneType, GoldSkinInfo>
    {
    }

    [System.Serializable]
    public class ExpSkinInfoDict : UnitySerializedDictionary<ZoneType, ExpSkinInfo>
    {
    }

    [System.Serializable]
    public class MagicCrystalSkinInfoDict : UnitySerializedDictionary<ZoneType, MagicCrystalSkinInfo>
    {
    }

    [System.Serializable]
    public class BarrelSkinInfoDict : UnitySerializedDictionary<ZoneType, BarrelSkinInfo>
    {
    }
    
    [System.Serializable]
    public class ChestSkinInfoDict : UnitySerializedDictionary<ZoneType, ChestSkinInfo>
    {
    }

    #region optimization data

    public List<ZoneAtlasInfo> zoneSpriteAtlasTable = new List<ZoneAtlasInfo>();
    /// <summary>
    /// A second atlas list with the same entry shape as zoneSpriteAtlasTable, kept apart from it.
    /// </summary>
    public List<ZoneAtlasInfo> zoneSpriteAOAtlasTable = new List<ZoneAtlasInfo>();

    #endregion

    #region GOLD
    public GoldSkinInfoDict goldSkinTable = new GoldSkinInfoDict();
    #endregion

    #region EXP
    public ExpSkinInfoDict expSkinTable = new ExpSkinInfoDict();
    #endregion

    #region MAGIC CRYSTAL
    public MagicCrystalSkinInfoDict magicCrystalSkinTable = new MagicCrystalSkinInfoDict();
    #endregion

    #region BARREL
    public BarrelSkinInfoDict barrelSkinTable = new BarrelSkinInfoDict();
    #endregion

    #region CHEST
    public ChestSkinInfoDict chestBagSkinTable = new ChestSkinInfoDict();
    public ChestSkinInfoDict chestNormalSkinTable = new ChestSkinInfoDict();
    public ChestSkinInfoDict chestRareSkinTable = new ChestSkinInfoDict();
    public ChestSkinInfoDict chestLegendarySkinTable = new ChestSkinInfoDict();
    public ChestSkinInfoDict chestGoldSkinTable = new ChestSkinInfoDict();
    public ChestSkinInfoDict chestBoxSkinTable = new ChestSkinInfoDict();
    public ChestSkinInfoDict chestSquidSkinTable = new ChestSkinInfoDict();
    #endregion

    #region SKIN INFO GETTER
    /// <summary>
    /// Single skin values, not tables. Of these fields, the getters below read only
    /// chestSquidSkinInfo.
    /// </summary>
    public GoldSkinInfo goldSkinInfo;
    public ExpSkinInfo expSkinInfo;
    public MagicCrystalSkinInfo magicCrystalSkinInfo;
    public BarrelSkinInfo barrelSkinInfo;
    public ChestSkinInfo chestBagSkinInfo;
    public ChestSkinInfo chestNormalSkinInfo;
    public ChestSkinInfo chestRareSkinInfo;
    public ChestSkinInfo chestGoldSkinInfo;
    public ChestSkinInfo chestLegendarySkinInfo;
    public ChestSkinInfo chestBoxSkinInfo;
    public ChestSkinInfo chestSquidSkinInfo;
    /// <summary>
    /// Returns null for any zone without an entry. The exp and barrel getters below do the same on
    /// their own tables.
    /// </summary>
    public GoldSkinInfo GetGoldSkin(ZoneType zone)
    {
        if (goldSkinTable.TryGetValue(zone, out var skinInfo))
        {
            return skinInfo;
        }
        return null;
    }
    public ExpSkinInfo GetExpSkin(ZoneType zone)
    {
        if (expSkinTable.TryGetValue(zone, out var skinInfo))
        {
            return skinInfo;
        }
        return null;
    }

    public BarrelSkinInfo GetBarrelSkinInfo(ZoneType zone)
    {
        if (barrelSkinTable.TryGetValue(zone, out var skinInfo))
        {
            return skinInfo;
        }
        return null;
    }

    /// <summary>
    /// A zone missing from the chosen table leaves skin null. A chest type with no case also
    /// returns null.
    /// </summary>
    public ChestSkinInfo GetChestskinInfo(ZoneType zone, ChestData.ChestType chestType)
    {
        ChestSkinInfo skin = null;

        switch (chestType)
        {
            case ChestData.ChestType.Normal:
                chestNormalSkinTable.TryGetValue(zone, out skin);
                break;
            case ChestData.ChestType.Rare:
                chestRareSkinTable.TryGetValue(zone, out skin);
                break;
            case ChestData.ChestType.Legendary:
                chestLegendarySkinTable.TryGetValue(zone, out skin);
                break;
            case ChestData.ChestType.Bag:
                chestBagSkinTable.TryGetValue(zone, out skin);
                break;
            case ChestData.ChestType.Gold:
                chestGoldSkinTable.TryGetValue(zone, out skin);
                break;
            case ChestData.ChestType.Box:
                chestBoxSkinTable.TryGetValue(zone, out skin);
                break;
            case ChestData.ChestType.Squid:
                // Squid chests ignore the zone and read from the singleton Instance rather than
                // from this object's tables.
                skin = Instance.chestSquidSkinInfo;
                break;
        }

        return skin;
    }
    #endregion
}
