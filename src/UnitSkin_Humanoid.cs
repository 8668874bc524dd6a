/*
 * Applies humanoid skin data to a fixed set of sprite renderers. ChangeSkin stores the data, cast
 * to the humanoid type, and calls OnSkinChanged, which copies each sprite onto its renderer.
 */
using Entitas;
using ProjectStar.Data;
using UnityEngine;

public class UnitSkin_Humanoid : UnitSkin
{
    /// <summary>
    /// Each renderer field must be assigned whenever non-null data is applied, because
    /// OnSkinChanged writes to every one without checking.
    /// </summary>
    public SpriteRenderer headFront;
    public SpriteRenderer headBack;
    public SpriteRenderer eyes;
    public SpriteRenderer eyesClosed;
    public SpriteRenderer mouth;
    public SpriteRenderer bodyFront;
    public SpriteRenderer bodyBack;
    public SpriteRenderer upperArmFront;
    public SpriteRenderer upperArmFront2;
    public SpriteRenderer lowerArmFront;
    public SpriteRenderer lowerArmFront2;
    public SpriteRenderer upperArmBack;
    public SpriteRenderer lowerArmBack;
    public SpriteRenderer legs1;
    public SpriteRenderer legs2;
    public SpriteRenderer legs3;
    public SpriteRenderer legs4;
    public SpriteRenderer hair1;
    public SpriteRenderer hair2;
    public SpriteRenderer hair3;
    public SpriteRenderer hair4;
    public SpriteRenderer earLeftFront;
    public SpriteRenderer earRightFront;
    public SpriteRenderer earLeftBack;
    public SpriteRenderer earRightBack;
    public SpriteRenderer headgearFront;
    public SpriteRenderer headgearBack;
    public SpriteRenderer weapon;
    public SpriteRenderer weaponBack;
    public SpriteRenderer weaponHand;
    public SpriteRenderer weaponHandBack;
    public SpriteRenderer shadow;
    public SpriteRenderer weaponLong;
    public SpriteRenderer weaponBackLong;
    public SpriteRenderer weaponHandLong;

    /// <summary>
    /// The last applied skin. Public, so it can also be set directly, but sprites only update
    /// through ChangeSkin.
    /// </summary>
    public UnitSkinData_Humanoid data;

    public override void ChangeSkin(UnitSkinData data)
    {
        // The as cast turns data of any other skin type into null, and OnSkinChanged then leaves
        // every current sprite unchanged.
        this.data = data as UnitSkinData_Humanoid;

        OnSkinChanged();
    }

    protected override void OnSkinChanged()
    {
        base.OnSkinChanged();

        if(data != null)
        {
            headFront.sprite = data.headFront;
            headBack.sprite = data.headBack;
            eyes.sprite = data.eyes;
            eyesClosed.sprite = data.eyesClosed;
            mouth.sprite = data.mouth;
            bodyFront.sprite = data.bodyFront;
            bodyBack.sprite = data.bodyBack;
            upperArmFront.sprite = data.upperArmFront;
            // The second upper-arm renderer reuses the same upper-arm sprite, just as the second
            // lower-arm renderer does below, because the data has no separate second-arm sprites.
            upperArmFront2.sprite = data.upperArmFront;
            lowerArmFront.sprite = data.lowerArmFront;
            lowerArmFront2.sprite = data.lowerArmFront;
            upperArmBack.sprite = data.upperArmBack;
            lowerArmBack.sprite = data.lowerArmBack;
            legs1.sprite = data.legs1;
            legs2.sprite = data.legs2;
            legs3.sprite = data.legs3;
            legs4.sprite = data.legs4;
            hair1.sprite = data.hair1;
            hair2.sprite = data.hair2;
            hair3.sprite = data.hair3;
            hair4.sprite = data.hair4;
            earLeftFront.sprite = data.earLeftFront;
            earLeftBack.sprite = data.earLeftBack;
            earRightFront.sprite = data.earRightFront;
            earRightBack.sprite = data.earRightBack;
            headgearFront.sprite = data.headgearFront;
            headgearBack.sprite = data.headgearBack;
            weapon.sprite = data.weapon;
            weaponBack.sprite = data.weaponBack;
            weaponHand.sprite = data.weaponHand;
            weaponHandBack.sprite = data.weaponHandBack;
            shadow.sprite = data.shadow;
            weaponLong.sprite = data.weaponLong;
            weaponBackLong.sprite = data.weaponBackLong;
            weaponHandLong.sprite = data.weaponHandLong;
        }
    }

}
