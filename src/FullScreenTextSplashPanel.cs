/*
 * Plays a timed text splash that steps through localized lines, each with its own duration.
 * OnDisplayDataSet pre-fills the first line, ShowNextStep writes the current one, and
 * GetStepDuration gives the base class how long to hold it.
 */
using DG.Tweening;
using Gardaro;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;

[Gardaro.Context("gui")]
public class FullScreenTextSplashPanel : UIPanelDynamicData<FullScreenTextSplashUIInfo>
{
    public TextMeshProUGUI content;
    public CanvasGroup contentCanvasGroup;
    public float contentFadeDuration = 0.2f;


    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddFullScreenTextSplashPanel(this);
    }

    protected override void OnDisplayDataSet()
    {
        if (cachedDisplayData.contentTable.Length > 0)
        {
            Line firstLine = cachedDisplayData.contentTable[0];
            content.text = LocalizationTools.TranslateOrDefault(firstLine.translateID, firstLine.content);
        }
    }

    protected override float GetStepDuration()
    {
        // Past the last line the duration is 0.
        if (currDisplayStep < cachedDisplayData.contentTable.Length)
        {
            return cachedDisplayData.contentTable[currDisplayStep].duration;
        }

        return 0f;
    }

    protected override void ShowNextStep()
    {
        // Base step handling runs before the text is swapped.
        base.ShowNextStep();
        contentCanvasGroup.DOKill();

        if (currDisplayStep < cachedDisplayData.contentTable.Length)
        {
            Line nextDisplayLine = cachedDisplayData.contentTable[currDisplayStep];
            content.text = LocalizationTools.TranslateOrDefault(nextDisplayLine.translateID, nextDisplayLine.content);
        }
        else
        {
            // Past the end of the table there is nothing to show, so the panel advances straight
            // away.
            AdvanceStep();
        }
    }
}
