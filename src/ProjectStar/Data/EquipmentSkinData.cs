/*
 * Holds, per equipment part, the icon sprite and the SpriteLibraryAsset for head, body, weapon and
 * trinket. Head flags hide ears or hair and a body flag hides legs. EquipmentItemData picks an
 * icon from here by part type.
 */
using UnityEngine;
using UnityEngine.U2D.Animation;

namespace ProjectStar.Data
{
    [CreateAssetMenu(menuName = "Project Star/Data/Items/Equipment Skin", fileName = "Assets/CQ2/Data/Items/Equipments/Skins/NewEquipmentSkin")]
    [System.Serializable]
    public class EquipmentSkinData : ScriptableObject
    {
        [Header("Head")]
        public Sprite headIcon;
        public SpriteLibraryAsset headSpriteLib;
        public bool hideEars;
        public bool hideHair;

        [Header("Body")]
        public Sprite bodyIcon;
        public SpriteLibraryAsset bodySpriteLib;
        public bool hideLegs;

        [Header("Weapon")]
        public Sprite weaponIcon;
        public SpriteLibraryAsset weaponSpriteLib;

        [Header("trinket")]
        public Sprite trinketIcon;
        public SpriteLibraryAsset tricketSpriteLib;
    }
}
