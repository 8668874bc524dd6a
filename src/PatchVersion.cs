/*
 * Shows the application version in a TextMeshPro label that starts hidden and fades in. It fades
 * out while the save/load panel is being shown and fades back in when that panel hides.
 */
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;

public class PatchVersion : MonoBehaviour
{
    public TextMeshProUGUI patchVersion;

    void Start()
    {
        if (patchVersion is null)
        {
            patchVersion = GetComponent<TextMeshProUGUI>();
        }

        patchVersion.text = Application.version;
        patchVersion.alpha = 0;

        DisplayPatchVersion(1f);

        var saveLoad = Contexts.sharedInstance.gUI.saveLoadPanel.value;
        saveLoad.onPanelPreshowInit.AddListener(() => DisplayPatchVersion(0f));
        saveLoad.onPanelHide.AddListener(() => DisplayPatchVersion(1f));
    }

    void DisplayPatchVersion(float displayValue, float fadeDuration = 0.15f)
    {
        // Killing running tweens first keeps an earlier fade from competing with the new one when
        // the panel opens and closes quickly.
        patchVersion.DOKill();
        patchVersion.DOFade(displayValue, fadeDuration);
    }
}
