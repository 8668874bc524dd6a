/*
 * Declares the ScriptableObject base type for unit skins and a humanoid variant. The variant holds
 * sprite slots for head and face, body, front and back arms, four leg and four hair sprites, front
 * and back ears and headgear, several weapon sprites with long forms, and a shadow.
 */
using UnityEngine;

namespace ProjectStar.Data
{
    /// <summary>
    /// Has no members, so it serves only as a shared base type for skin assets such as the humanoid
    /// one below.
    /// </summary>
    public abstract class UnitSkinData : ScriptableObject
    {

    }

    [System.Serializable]
    public sealed class UnitSkinData_Humanoid : UnitSkinData
    {
        public Sprite    headFront;
        public Sprite    headBack;
        public Sprite    eyes;
        public Sprite    eyesClosed;
        public Sprite    mouth;

        public Sprite    bodyFront;
        public Sprite    bodyBack;

        public Sprite    upperArmFront;
        public Sprite    lowerArmFront;
        public Sprite    upperArmBack;
        public Sprite    lowerArmBack;

        public Sprite    legs1;
        public Sprite    legs2;
        public Sprite    legs3;
        public Sprite    legs4;

        public Sprite    hair1;
        public Sprite    hair2;
        public Sprite    hair3;
        public Sprite    hair4;

        public Sprite    earLeftFront;
        public Sprite    earRightFront;

        public Sprite    earLeftBack;
        public Sprite    earRightBack;

        public Sprite    headgearFront;
        public Sprite    headgearBack;

        public Sprite    weapon;
        public Sprite    weaponBack;
        public Sprite    weaponHand;
        public Sprite    weaponHandBack;
        public Sprite    shadow;
        public Sprite    weaponLong;
        public Sprite    weaponBackLong;
        public Sprite    weaponHandLong;

    }
}
