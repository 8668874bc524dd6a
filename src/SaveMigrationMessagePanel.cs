/*
 * System message panel that adds a fill bar showing the delay before input is allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SaveMigrationMessagePanel : SystemMessagePanel
{
    public Image delayProgressBarContent;

    protected override void Link(GUIEntity entity)
    {
        // Uses MessagePanelBaseLink instead of base.Link, then adds the scale cache and makes
        // translationRoot the camera-preset scale root.
        MessagePanelBaseLink(entity);
        entity.AddScaleCache(entity.canvas.value.transform.localScale);
        entity.ReplaceCameraPresetScaleDisplayRoot(translationRoot.transform);
        entity.ReplaceSaveMigrationMessagePanel(this);
    }
    
    public override void Show(MessageUIInfo displayData, System.Action completionCallback = null)
    {
        if (delayProgressBarContent != null)
        {
            delayProgressBarContent.fillAmount = 0;
            delayProgressBarContent.gameObject.SetActive(true);
            delayProgressBarContent.DOKill();
            // Fills from 0 to 1 over allowInputDelay on unscaled time, then hides itself. It is
            // started before base.Show.
            delayProgressBarContent.DOFillAmount(1, allowInputDelay).OnComplete(()=> {
                delayProgressBarContent.gameObject.SetActive(false);
            }).SetUpdate(true);
        }

        base.Show(displayData, completionCallback);
    }
}
