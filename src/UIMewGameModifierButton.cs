using UnityEngine;
using UnityEngine.UI;

public class UIMewGameModifierButton : UIButton
{
    [SerializeField] private Image modifierSprite;

    // Informs these buttons to change their sprite
    public void RefreshModifierIconDisplay(Sprite newSprite)
    {
        modifierSprite.sprite = newSprite;
    }
}
