/*
 * Serializable sprite sets for crystal, gold, experience, chest and barrel skins. Each reports one
 * sprite as its ground secondary sprite: glow for crystal, gold and experience, AO for chests and
 * barrels.
 */
using Entitas.Unity;
using UnityEngine;

/// <summary>
/// Lets callers fetch the ground secondary sprite without knowing which concrete skin they hold.
/// </summary>
public abstract class BaseSkinInfo
{
    public abstract Sprite GetGroundSecondarySprite();
}

[System.Serializable]
public class MagicCrystalSkinInfo : BaseSkinInfo
{
    public Sprite main;
    public Sprite glow;
    public override Sprite GetGroundSecondarySprite() => glow;
}

[System.Serializable]
public class GoldSkinInfo : BaseSkinInfo
{
    public Sprite main;
    public Sprite glow;
    public override Sprite GetGroundSecondarySprite() => glow;
}

[System.Serializable]
public class ExpSkinInfo : BaseSkinInfo
{
    public Sprite main;
    public Sprite glow;
    public override Sprite GetGroundSecondarySprite() => glow;
}

[System.Serializable]
public class ChestSkinInfo : BaseSkinInfo
{
    public Sprite top_front;
    public Sprite top_back;

    public Sprite bottom_front;
    public Sprite bottom_back;

    public Sprite inner_front;
    public Sprite inner_back;

    public Sprite AO;
    public override Sprite GetGroundSecondarySprite() => AO;
}

[System.Serializable]
public class BarrelSkinInfo : BaseSkinInfo
{
    public Sprite main;
    public Sprite AO;
    public override Sprite GetGroundSecondarySprite() => AO;
}
