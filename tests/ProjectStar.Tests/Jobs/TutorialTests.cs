using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Tutorials and messages as a scene's state machine shows them, through the game's UI actions.</summary>
    public class TutorialTests
    {
        static GUIContext GUI => GameRun.Contexts.gUI;

        [Fact]
        public void AMessageWaitsForConfirmThenATutorialShowsWhileThePlayerPlaysAndIsRemovedOnceDone()
        {
            using var game = Overworld.Enter();
            var roomKey = Resources.Load<KeyData>("Keys/TavernRoom");
            // WaitForKeyAcquired takes its keys as a PlayMaker FsmArray, here holding only the
            // tavern room key.
            var keys = new HutongGames.PlayMaker.FsmArray { Values = new object[] { roomKey } };
            var tutorial = World.Object("ShipTutorial", Vector3.zero);
            var fsm = World.Fsm(tutorial, false,
                World.State("Message", new ShowMessagePanel { displayInfo = new MessageUIInfo { contentMessage = new Line { content = "Your ship awaits." } } }).Then("Tutorial"),
                World.State("Tutorial", new AddTutorialPanel { tutorialInfo = new TutorialInfo { instructions = new Line { content = "Walk to the dock.", duration = 1 } } }).Then("Wait"),
                World.State("Wait", new WaitForKeyAcquired { keys = keys }).Then("Done"),
                World.State("Done", new RemoveTutorialPanel()));
            tutorial.SetActive(true);
            game.Frames(30);

            Assert.True(GUI.messagePanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.Equal("Your ship awaits.", GUI.messagePanel.value.textMeshRef.text);
            // While the message waits for Confirm, input sits in the UI state, so the player
            // cannot move.
            Assert.Equal(InputState.UI, GameRun.Contexts.input.GetCurrentInputState());
            game.Press(Action.Confirm);
            game.Frames(30);

            // The tutorial shows while the player keeps control, for as long as it takes.
            Assert.False(GUI.messagePanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.True(GUI.tutorialPanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.Equal("Walk to the dock.", GUI.tutorialPanel.value.content.text);
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
            // The tutorial line has a duration of 1, yet 180 frames later the panel still shows.
            // It stays until RemoveTutorialPanel runs, not until its duration ends.
            game.Frames(180);
            Assert.True(GUI.tutorialPanelEntity.uIPanelDisplayStatus.isShowing);

            // Adding the key lets WaitForKeyAcquired move on to Done, which is the state that
            // removes the panel.
            SaveGameKeyData.currSaveFileInstance.AddKey(roomKey);
            game.Frames(60);
            Assert.Equal("Done", fsm.Fsm.ActiveStateName);
            Assert.False(GUI.tutorialPanelEntity.uIPanelDisplayStatus.isShowing);
            game.AssertNoException();
        }
    }
}
