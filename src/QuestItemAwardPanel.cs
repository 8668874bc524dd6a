/*
 * Shows an awarded quest item's image, name and description. On show it plays an optional custom
 * chime plus the appear sound and shows the page arrow; on the outro it plays the disappear sound
 * and hides the arrow.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class QuestItemAwardPanel : UIPanelDynamicData<QuestItemUIInfo>
{
    public Image itemImage;
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI itemDescription;
    
    public SoundData appearSfx;
    public SoundData disappearSfx;
    
    public PageArrow pageArrow;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddQuestItemAwardPanel(this);
        // Reads the canvas component, so this relies on it being present on the entity once
        // base.Link has run.
        entity.AddScaleCache(entity.canvas.value.transform.localScale);
    }

    protected override void OnDisplayDataSet()
    {
        itemImage.sprite = cachedDisplayData.displaySprite;
        itemName.text = cachedDisplayData.itemName.content;
        itemDescription.text = cachedDisplayData.description.content;
    }

    public override void Show(QuestItemUIInfo displayData, System.Action completionCallback = null)
    {
        base.Show(displayData, completionCallback);

        if (displayData.customChimeSFX != null)
        {
            // The custom chime is played in addition to appearSfx, before it, rather than instead
            // of it.
            Contexts.sharedInstance.audio.PlaySound(displayData.customChimeSFX);
        }

        Contexts.sharedInstance.audio.PlaySound(appearSfx);
        if (pageArrow != null)
        {
            pageArrow.Show();
        }
    }

    protected override void HideOutro(System.Action onOutroComplete = null)
    {
        base.HideOutro(onOutroComplete);
        Contexts.sharedInstance.audio.PlaySound(disappearSfx); 
        if (pageArrow != null)
        {
            // Only the hide call passes true here; the show call passes no argument.
            pageArrow.Hide(true);
        }
    }
}
