/*
 * Addressable singleton asset that maps each CharacterGender to a SpriteLibraryAsset, with
 * separate maps for head skins and body skins.
 */
using System;
using UnityEngine.U2D.Animation;

namespace ProjectStar
{
    public class GenderCharacterSkinTable : AddressableSingletonScriptableObject<GenderCharacterSkinTable>
    {
        [Serializable]
        public class CharacterGenderDict : UnitySerializedDictionary<CharacterGender, SpriteLibraryAsset> { }

        public CharacterGenderDict headCharacterSkins;
        public CharacterGenderDict bodyCharacterSkins;
    }
}
