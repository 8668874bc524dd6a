/*
 * Game over screen that picks a weighted random advice line, optionally plays a nine-lives rollup,
 * and shows the page arrow once input is allowed. ShowIntro fills the advice text and stages the
 * rollup before the base intro runs. OnPreShowCompleted plays the rollup, and GetStepDuration
 * stretches the step to cover it. AdvanceStep dispatches the callback relay on completion and
 * resets the step index to -1.
 */
using Gardaro;
using Gardaro.Core;
using ProjectStar.Localization;
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

[Context("gui")]
[Entitas.CodeGeneration.Attributes.Unique]
public class GameOverPanel : UIPanelFixedData
{
    public TextMeshProUGUI randomAdviceText;
    public PageArrow pageArrow;

    public GameObject mewGamesNineLivesRollupRoot;
    public SimpleRollup mewGameNineLivesRollup;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        GetLinkedEntity().AddGameOverPanel(this);

        // Stores the canvas's current local scale on the entity.
        entity.AddScaleCache(entity.canvas.value.transform.localScale);
    }

    public override void ShowIntro()
    {
        pageArrow.Hide(false);
        PopulateGameOverAdvice();

        if (GameplayHelper.HasMewGameFlag(MewGameFlags.NineLives))
        {
            mewGamesNineLivesRollupRoot.gameObject.SetActive(true);
            int nineLivesRemaining = GameplayHelper.MewGameGetNineLivesRemaining();
            // Reset here and Play in OnPreShowCompleted take the same two values, the remaining
            // lives and one more.
            mewGameNineLivesRollup.Reset(nineLivesRemaining, nineLivesRemaining + 1);
        }
        else
        {
            mewGamesNineLivesRollupRoot.gameObject.SetActive(false);
        }

        base.ShowIntro();
    }

    protected override float GetStepDuration()
    {
        if (GameplayHelper.HasMewGameFlag(MewGameFlags.NineLives))
        {
            // The rollup time is added so the step does not end before the rollup finishes.
            return base.GetStepDuration() + mewGameNineLivesRollup.rollupDuration;
        }

        return base.GetStepDuration();
    }

    protected override void OnPreShowCompleted()
    {
        base.OnPreShowCompleted();

        if (GameplayHelper.HasMewGameFlag(MewGameFlags.NineLives))
        {
            int nineLivesRemaining = GameplayHelper.MewGameGetNineLivesRemaining();

            mewGameNineLivesRollup.Play(nineLivesRemaining, nineLivesRemaining + 1, true);
        }


    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
        pageArrow.Hide(false);
        base.HideOutro(onOutroComplete);
    }

    protected override void OnAllowInputCompleted()
    {
        base.OnAllowInputCompleted();
        pageArrow.Show();
    }

    public override void AdvanceStep()
    {
        currDisplayStep++;
        if (IsCompleted())
        {
            // On completion the relay fires, coroutines stop, and the step index goes back to -1.
            callbackRelay?.Dispatch();
            StopAllCoroutines();
            currDisplayStep = -1;
        }
    }

    private void UpdateRandomAdviceFinalEntries(List<Tuple<BasicLine, Vector2Int>> finalEntries,
        ref int currRangeCounter, BasicLine entry, int probabilityRange)
    {
        // Each entry gets the half-open range [counter, counter + weight). For example, three
        // generic entries give [0,1), [1,2) and [2,3), and a specific entry of weight 5 then gives
        // [3,8). A weight of 0 gives an empty range that is never picked.
        var ceiling = currRangeCounter + probabilityRange;
        finalEntries.Add(new Tuple<BasicLine, Vector2Int>(entry,
            new Vector2Int(currRangeCounter, ceiling)));
        currRangeCounter = ceiling;
    }

    private void PopulateGameOverAdvice()
    {
        var finalEntries = new List<Tuple<BasicLine, Vector2Int>>();
        var genericEntries = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.gameOverGenericMessages;
        var specificEntries = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.gameOverSpecificMessages;
        int totalProbabilityRange = 0;

        randomAdviceText.text = string.Empty;
        // We are gonna use fallback generic message as per default state.
        if(genericEntries.Count > 0)
        {
            // The first generic line is the default text, and it stays if no range matches the
            // roll.
            var fallbackMsg = genericEntries[0];
            randomAdviceText.text = LocalizationTools.TranslateOrDefault(fallbackMsg.translateID, fallbackMsg.content);
        }

        // The processes below is to create a probability based lists that rely on the use of a single RNG
        // With that said, if we have 10's of entries, there is only the probability of one entry to be displayed     
        foreach (var genericGameOverline in genericEntries)
        {
            UpdateRandomAdviceFinalEntries(finalEntries, ref totalProbabilityRange, genericGameOverline, 1);
        }

        foreach (var specificGameOverExtraInfo in specificEntries)
        {
            if (Contexts.sharedInstance.world.hasSceneController)
            {
                var currSceneData = Contexts.sharedInstance.world.sceneController.value.sceneData;
                // An entry has one adviceType, so it can match at most one of these two checks.
                if (specificGameOverExtraInfo.adviceType == GameOverSpecificAdviceType.DeathLocation
                    && specificGameOverExtraInfo.sceneData == currSceneData)
                {
                    UpdateRandomAdviceFinalEntries(finalEntries, ref totalProbabilityRange, specificGameOverExtraInfo.content, specificGameOverExtraInfo.adviceProbabilty);
                }
            }

            if (Contexts.sharedInstance.game.hasPlayerKilledSource)
            {
                var playerKilledSource = Contexts.sharedInstance.game.playerKilledSource.value;
                if (playerKilledSource.hasUnitConfig
                    && specificGameOverExtraInfo.adviceType == GameOverSpecificAdviceType.DeathByEnemyUnit
                    && specificGameOverExtraInfo.possibleUnitConfigs.Contains(playerKilledSource.unitConfig.value))
                {
                    UpdateRandomAdviceFinalEntries(finalEntries, ref totalProbabilityRange, specificGameOverExtraInfo.content, specificGameOverExtraInfo.adviceProbabilty);
                }
            }
        }

        if (finalEntries.Count > 0)
        {
            // The integer Range excludes its maximum, so the roll runs from 0 to the total
            // inclusive; with a total of 8, a roll of 8 matches no range and the fallback stays.
            int finalRNG = UnityEngine.Random.Range(0, totalProbabilityRange + 1);
            var foundEntry = finalEntries.Find(
                item => finalRNG >= item.Item2.x
                && finalRNG < item.Item2.y);
            if (foundEntry != null)
            {
                randomAdviceText.text = LocalizationTools.TranslateOrDefault(foundEntry.Item1.translateID, foundEntry.Item1.content);
            }
        }

        if (Contexts.sharedInstance.game.hasPlayerKilledSource)
        {
            // The killed-source entity is flagged destroyed once it has been read here.
            Contexts.sharedInstance.game.playerKilledSourceEntity.isDestroyed = true;
        }
    }
}
