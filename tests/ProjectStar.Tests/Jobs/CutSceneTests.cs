using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using ProjectStar;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>A cut-scene as the scene holds it: an object the player inspects, whose state machine runs the game's cut-scene actions.</summary>
    public class CutSceneTests
    {
        static GameContext Game => GameRun.Contexts.game;

        [Fact]
        public void ACutSceneLetterboxesMovesTheCameraTakesTheInputIsSkippedByHoldingSkipAndIsRestored()
        {
            using var game = Overworld.Enter();
            // The letterbox bar's height shows whether letterboxing is on.
            var bars = Object.FindObjectOfType<ScreenEffectCanvasBehaviour>().letterBoxTop.rectTransform;
            var cameraRoot = GameRun.Contexts.view.cameraRoot.value;
            var wreck = World.Object("Shipwreck", World.Beside(4));
            var coast = World.Child(wreck, "Coast", new Vector3(3, 0, 2));
            var lines = new DialogueInfo { contentTable = new[] { new Line { content = "At last, the coast." }, new Line { content = "The tavern is near." } } };
            var fsm = World.Fsm(wreck, false,
                World.State("Start", new CutSceneStart(), new CameraFocusDialogue { speakers = new[] { new FsmGameObject { Value = wreck } } }).Then("Look"),
                World.State("Look", new CameraMoveToLookAt { targetObj = new FsmGameObject { Value = coast }, duration = 0.5f }).Then("Narrate"),
                World.State("Narrate", new AddFullScreenDialogueFocus { UIInfo = new FullScreenDialogueFocusUIInfo {
                    contentTable = new[] { new BasicLine { content = "Many tides ago..." }, new BasicLine { content = "...a ship came ashore." } } } }).Then("Talk"),
                World.State("Talk", new AddDialogueFocus { positionType = SpeakerPositionType.Player1, dialogueInfo = lines }).Then("Restore"),
                World.State("Restore", new CutSceneRestore(), new CameraFollowRestoreDefault { duration = 0.5f }));
            World.Interactable<FSMInteractableBehaviour>(wreck).fsm = fsm;
            wreck.SetActive(true);
            // The player inspects the wreck, which starts its cut-scene.
            game.WalkRight(25);
            game.Press(Action.Interact);
            game.Frames(60);

            Assert.True(Game.isInCutscene);
            Assert.Equal(InputState.UI, GameRun.Contexts.input.GetCurrentInputState());
            Assert.True(bars.sizeDelta.y > 0);
            // The camera stops following so it can move to look at the coast. The x position is
            // compared to 3 decimal places.
            Assert.Null(cameraRoot.virtualCam.Follow);
            Assert.Equal(coast.transform.position.x, cameraRoot.virtualCam.transform.position.x, 3);
            var narration = GameRun.Contexts.gUI.fullScreenDialogueFocusPanel.value;
            Assert.True(narration.GetUIPanelDisplayStatus());
            Assert.Equal("Many tides ago...", narration.content.text);

            // Holding skip past the hold delay fast-forwards time and the narration and dialogue lines, to the cut-scene's end.
            Rewired.ReInput.SetButton(0, Action.SkipCutScene, true);
            // Fast-forward and time scale are reset when the cut-scene ends, so their peaks are
            // tracked while skip is held.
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
            // These frames let the restore state's half-second camera blend and the panels finish.
            game.Frames(90);

            Assert.False(narration.GetUIPanelDisplayStatus());
            Assert.Null(Object.FindObjectOfType<WorldDialogueFocusPanel>());
            // The state machine disables itself once the final state is done.
            Assert.False(fsm.enabled);
            Assert.False(Game.isInCutscene);
            Assert.False(Game.isCutSceneFastForward);
            Assert.Null(Game.cutsceneOwner.value);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0f, bars.sizeDelta.y);
            // The camera follows the target group again, as it did before the cut-scene.
            Assert.Same(cameraRoot.targetGroup.transform, cameraRoot.virtualCam.Follow);
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
            game.AssertNoException();
        }
    }
}
