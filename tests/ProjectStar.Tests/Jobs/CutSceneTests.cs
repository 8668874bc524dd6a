using HutongGames.PlayMaker;
using ProjectStar;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>A cut-scene as the scene holds it: an object whose state machine runs the game's cut-scene actions when it wakes.</summary>
    public class CutSceneTests
    {
        static GameContext Game => GameRun.Contexts.game;

        [Fact]
        public void ACutSceneLetterboxesTheScreenTakesTheInputIsSkippedByHoldingSkipAndIsRestored()
        {
            using var game = World.Enter();
            var bars = Object.FindObjectOfType<ScreenEffectCanvasBehaviour>().letterBoxTop.rectTransform;
            var cutScene = World.Object("ArrivalCutScene", Vector3.zero);
            var lines = new DialogueInfo { contentTable = new[] { new Line { content = "At last, the coast." }, new Line { content = "The tavern is near." } } };
            World.Fsm(cutScene, false,
                World.State("Start", new CutSceneStart(), new ChangeInputState { inputState = InputState.UI }).Then("Talk"),
                World.State("Talk", new AddDialogueFocus { positionType = SpeakerPositionType.Player1, dialogueInfo = lines }).Then("Restore"),
                World.State("Restore", new CutSceneRestore(), new CameraFollowRestoreDefault { duration = 0.5f }));
            cutScene.SetActive(true);
            game.Frames(60);

            Assert.True(Game.isInCutscene);
            Assert.Same(cutScene, Game.cutsceneOwner.value);
            Assert.Equal(InputState.UI, GameRun.Contexts.input.GetCurrentInputState());
            Assert.True(bars.sizeDelta.y > 0);
            var talk = Object.FindObjectOfType<WorldDialogueFocusPanel>();
            Assert.True(talk.GetUIPanelDisplayStatus());

            // Holding skip past the hold delay fast-forwards time and the lines, to the cut-scene's end.
            Rewired.ReInput.SetButton(0, Action.SkipCutScene, true);
            bool fastForwarded = false;
            float fastest = 1;
            for (int i = 0; i < 120; i++)
            {
                game.Frames(1);
                fastForwarded |= Game.isCutSceneFastForward;
                fastest = Mathf.Max(fastest, Time.timeScale);
            }
            Assert.True(fastForwarded);
            Assert.True(fastest > 1);
            Rewired.ReInput.SetButton(0, Action.SkipCutScene, false);
            game.Frames(90);

            Assert.False(talk.GetUIPanelDisplayStatus());
            Assert.False(Game.isInCutscene);
            Assert.False(Game.isCutSceneFastForward);
            Assert.Null(Game.cutsceneOwner.value);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0f, bars.sizeDelta.y);
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
            game.AssertNoException();
        }
    }
}
