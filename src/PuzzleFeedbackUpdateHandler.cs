/*
 * Each frame, for every active timed puzzle answer, turns its timer progress into a pitch for the
 * looping timer sound and a progress value for its world piece UIs. Because the group excludes
 * Inactive, only answers that have been activated and not yet reset are updated.
 */
using Entitas;
using ProjectStar;
using UnityEngine;

/// <summary>
/// Update the feedback system
/// </summary>
public class PuzzleFeedbackUpdateHandler : IExecuteSystem, ISystem
{
    private readonly IGroup<GameEntity> puzzleAnswerEntities;

    public PuzzleFeedbackUpdateHandler(Contexts contexts)
    {
        this.puzzleAnswerEntities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.PuzzleAnswer,
            GameMatcher.PuzzleAnswerState).NoneOf(GameMatcher.Inactive));
    }

    public void Execute()
    {
        foreach (var entity in this.puzzleAnswerEntities)
        {
            var puzzleAnswer = entity.puzzleAnswer.puzzleAnswerData;
            // Answers with no time limit, or with no timer attached, get no feedback.
            if (!puzzleAnswer.infiniteTimeDuration && entity.hasTimerCallback)
            {
                // Every callback in the table updates the same sound and the same UIs, so when
                // there are several entries the last one processed wins.
                foreach (var item in entity.timerCallback.infoTable)
                {
                    var soundData = GameConfig.Instance.audioConfig.puzzleTimer;
                    var curve = GameConfig.Instance.audioConfig.puzzleTimerAudioSampleCurve;
                    // progress is timeToInvoke as a fraction of the answer's valid duration; for
                    // example, 3 out of 10 gives 0.3.
                    var progress = item.timeToInvoke / puzzleAnswer.validAnswerDuration;

                    // Update audio1
                    var timerAudioSampleNormalizedPitch = 1 - progress;
                    var pitchMin = 1;
                    var pitchMax = GameConfig.Instance.audioConfig.puzzleTimerSampleMaxPitch;
                    var pitchRange = pitchMax - pitchMin;
                    // 1 − progress is shaped by the config curve and scaled to the span above
                    // pitch 1. For example, progress 0.3 with a linear curve and a max pitch of 2
                    // gives 1 + 0.7 × 1 = 1.7.
                    timerAudioSampleNormalizedPitch = curve.Evaluate(timerAudioSampleNormalizedPitch) * pitchRange;
                    var audioEntity = entity.puzzleAnswer.initialActivatedPuzzlePiece;
                    Contexts.sharedInstance.audio.PitchSound(audioEntity.id.value, soundData, pitchMin + timerAudioSampleNormalizedPitch);

                    // Update UI
                    foreach (var ui in Contexts.sharedInstance.gUI.GetEntitiesWithWorldPuzzlePieceUIOwner(entity))
                    {
                        ui.worldPuzzlePieceUI.value.UpdateProgress(progress);
                    }
                }
            }
        }
    }
}
