/*
 * Shows a table of localized dialogue lines one page at a time, gated on player input.
 * OnDisplayDataSet pre-fills the first line. ShowNextStep writes the current line, fades it in,
 * and then shows the page arrow, whose callback turns allowInput back on. AdvanceByInput fades the
 * text out and only then calls AdvanceStep. IsCompleted ends the run once the step index passes
 * the table.
 */
using DG.Tweening;
using Gardaro;
using ProjectStar.Localization;
using System;
using TMPro;
using UnityEngine;

[Gardaro.Context("gui")]
public class FullScreenDialogueFocusPanel : UIPanelDynamicData<FullScreenDialogueFocusUIInfo>
{
    public TextMeshProUGUI content;
    public CanvasGroup contentCanvasGroup;
    public PageArrow pageArrow;
    public SoundData appearChime;
    public float contentFadeDuration = 0.2f;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddFullScreenDialogueFocusPanel(this);
    }

    protected override void OnDisplayDataSet()
    {
        // An empty table leaves the previous text in place.
        if (cachedDisplayData.contentTable.Length > 0)
        {
            BasicLine firstLine = cachedDisplayData.contentTable[0];
            content.text = LocalizationTools.TranslateOrDefault(firstLine.translateID, firstLine.content);
            if (firstLine.parameters != null
                && firstLine.parameters.Length > 0)
            {
                // Lines with parameters are used as format strings, so "{0}" takes the first
                // parameter.
                content.text = string.Format(content.text, firstLine.parameters);
            }
        }

        pageArrow.Hide(false);
    }

    public override void Show(FullScreenDialogueFocusUIInfo displayData, Action completionCallback = null)
    {
        base.Show(displayData, completionCallback);

        pageArrow.Hide(false);
        // The chime is optional and plays at the camera's look-at target.
        if (appearChime != null)
        {
            Vector3 soundPos = CameraHelper.GetCamLookAtTargetPos();
            Contexts.sharedInstance.audio.PlaySound(appearChime, soundPos);
        }
    }

    protected override void Cleanup()
    {
        base.Cleanup();
        pageArrow.Hide(false);
    }

    protected override void ShowNextStep()
    {
        // Input stays off until the page arrow finishes showing and its callback sets it again.
        allowInput = false;
        pageArrow.Hide(false);
        // Step 0 gets no chime here; Show plays it when the panel opens.
        if (currDisplayStep != 0 && appearChime != null)
        {
            Vector3 soundPos = CameraHelper.GetCamLookAtTargetPos();
            Contexts.sharedInstance.audio.PlaySound(appearChime, soundPos);
        }

        contentCanvasGroup.DOKill();
        // currDisplayStep must lie inside contentTable here.
        BasicLine nextDisplayLine = cachedDisplayData.contentTable[currDisplayStep];
        content.text = LocalizationTools.TranslateOrDefault(nextDisplayLine.translateID, nextDisplayLine.content);
        if (nextDisplayLine.parameters != null
            && nextDisplayLine.parameters.Length > 0)
        {
            content.text = string.Format(content.text, nextDisplayLine.parameters);
        }

        contentCanvasGroup.DOFade(1f, contentFadeDuration).OnComplete(() =>
        {
            pageArrow.Show(() => allowInput = true);
            ShowNextStepCompleted();
        });
    }

    protected override void AdvanceByInput(int inputTypeID)
    {
        allowInput = false;
        // Killing the fade-in also drops its OnComplete, so the arrow and input re-enable from
        // that fade never run.
        contentCanvasGroup.DOKill();
        contentCanvasGroup.DOFade(0, contentFadeDuration).OnComplete(() =>
        {
            AdvanceStep();
        });

        pageArrow.Hide(true);
    }

    protected override bool IsCompleted()
    {
        // Missing data or a missing table counts as finished, as does a step index at or past the
        // last line.
        return cachedDisplayData == null
            || cachedDisplayData.contentTable == null
            || currDisplayStep >= cachedDisplayData.contentTable.Length;
    }
}
