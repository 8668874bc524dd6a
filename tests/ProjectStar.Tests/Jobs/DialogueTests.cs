using HutongGames.PlayMaker;
using ProjectStar;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Dialogue as the scene holds it: an NPC's FSMInteractableBehaviour with its state machine of the game's dialogue actions.</summary>
    public class DialogueTests
    {
        static GUIContext GUI => GameRun.Contexts.gUI;

        static DialogueInfo Say(string line, params string[] choices)
        {
            // Each line lasts 1 second, and choices become lines of their own.
            var info = new DialogueInfo { contentTable = new[] { new Line { content = line, duration = 1f } } };
            info.dialogueChoices = System.Array.ConvertAll(choices, c => new DialogueChoiceInfo { displayMessage = new Line { content = c } });
            return info;
        }

        [Fact]
        public void TalkingToAnNpcShowsItsLineThenFollowsTheAnswerThePlayerChooses()
        {
            using var game = Overworld.Enter();
            var npc = World.Object("Innkeeper", World.Beside(4));
            var innkeeper = Resources.Load<CharacterData>("Characters/Innkeeper");
            var roomKey = Resources.Load<KeyData>("Keys/TavernRoom");
            var fsm = World.Fsm(npc, false,
                World.State("Greet", new AddDialogue { speaker = innkeeper, positionType = SpeakerPositionType.Custom,
                    customPosition = new FsmGameObject { Value = npc }, dialogueInfo = Say("Welcome, traveller!") }).Then("Ask"),
                World.State("Ask", new AddDialogueFocus { speaker = innkeeper, positionType = SpeakerPositionType.Custom,
                    customPosition = new FsmGameObject { Value = npc }, dialogueInfo = Say("Care for a room?", "Yes", "No"),
                    choice0Event = FsmEvent.GetFsmEvent("YES"), choice1Event = FsmEvent.GetFsmEvent("NO") }).On("YES", "Room").On("NO", "Leave"),
                World.State("Room", new AddNewKey { key = roomKey }),
                World.State("Leave"));
            World.Interactable<FSMInteractableBehaviour>(npc).fsm = fsm;
            npc.SetActive(true);

            game.WalkRight(25);
            game.Press(Action.Interact);
            // A few frames let the bubble appear over the NPC.
            game.Frames(10);

            // Its line shows in a bubble over the NPC for the line's duration.
            var bubble = Object.FindObjectOfType<WorldDialoguePanel>();
            Assert.True(bubble.GetUIPanelDisplayStatus());
            Assert.Equal("Welcome, traveller!", bubble.content.text);
            // Runs on until the 1-second line has ended.
            game.Frames(90);
            Assert.False(bubble.GetUIPanelDisplayStatus());

            // Then it asks, and waits for the player's answer.
            var question = Object.FindObjectOfType<WorldDialogueFocusPanel>();
            Assert.True(question.GetUIPanelDisplayStatus());
            Assert.Equal("Care for a room?", question.content.text);
            Assert.Equal("Innkeeper", question.speakerName.text);
            // A focused dialogue takes the input for the UI until it closes.
            Assert.Equal(InputState.UI, GameRun.Contexts.input.GetCurrentInputState());
            game.Frames(60);
            // Confirm moves past the question's line so that its choices show.
            game.Press(Action.Confirm);
            Assert.True(question.dialogueChoiceDisplayRoot.activeSelf);
            Assert.Equal("Yes", question.dialogueChoiceDisplayTable[0].content.text);
            // Choosing 0 sends YES, which leads to the Room state and its key.
            game.Press(Action.DialogueChoice_0);
            game.Frames(30);

            Assert.False(question.GetUIPanelDisplayStatus());
            // The GUI context keeps the last choice made.
            Assert.Equal(DialogueChoiceType.Choice_0, GUI.dialogueChoice.value);
            Assert.True(SaveGameKeyData.currSaveFileInstance.ContainsKey(roomKey));
            // Input goes back to the world once the dialogue closes.
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
            game.AssertNoException();
        }

        [Fact]
        public void ATalkEndingInAStateWithNoActionsEndsTheInteraction()
        {
            using var game = Overworld.Enter();
            var npc = World.Object("Innkeeper", World.Beside(4));
            var fsm = World.Fsm(npc, false,
                World.State("Greet", new AddDialogue { speaker = Resources.Load<CharacterData>("Characters/Innkeeper"), positionType = SpeakerPositionType.Custom,
                    customPosition = new FsmGameObject { Value = npc }, dialogueInfo = Say("Welcome, traveller!") }).Then("Leave"),
                World.State("Leave"));
            World.Interactable<FSMInteractableBehaviour>(npc).fsm = fsm;
            npc.SetActive(true);

            game.WalkRight(25);
            game.Press(Action.Interact);
            // Enough frames pass to outlast the one-second line.
            game.Frames(120);

            // Past its line the state machine rests in the empty end state: the talk is over and the machine stops for the next one.
            Assert.False(fsm.enabled);
            game.AssertNoException();
        }
    }
}
