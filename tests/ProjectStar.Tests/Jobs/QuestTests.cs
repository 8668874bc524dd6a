/*
 * Checks quests whose QuestBehaviour runs a PlayMaker state machine built in code from the game's
 * quest actions. Each test enters the overworld, builds a quest object, assigns the behaviour's
 * data and machine, activates it and advances frames. It then checks the GUI context's panels, the
 * current slot's saved quest states, the saved keys and the game state's gold and experience. The
 * last test adds its own FsmStateAction to see when a key check stores its count, compared with
 * when the next state is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Quests as the scene holds them: a QuestBehaviour with its PlayMaker state machine of the game's quest actions.</summary>
    public class QuestTests
    {
        static GameContext Game => GameRun.Contexts.game;
        static GUIContext GUI => GameRun.Contexts.gUI;

        [Fact]
        public void AQuestStartsAdvancesByItsObjectiveAndCompletesSavingItsStateWithItsRewardPanel()
        {
            using var game = Overworld.Enter();
            var quest = QuestDatabase.Instance.GetEntry("quest-old-lever");
            // The lever is placed to the player's right, which is why the test later walks right
            // to reach it.
            var lever = World.Object("Lever", World.Beside(4));
            var leverSwitch = World.Interactable<InteractableSwitch>(lever);
            lever.SetActive(true);

            var questObject = World.Object("OldLeverQuest", Vector3.zero);
            // Title leads to PullTheLever, and PullTheLever leads to Complete; each Then names the
            // state taken once that state's action is done.
            var fsm = World.Fsm(questObject, true,
                World.State("Title", new ShowQuestTitle()).Then("PullTheLever"),
                World.State("PullTheLever", new ObjectiveInteract { interactable = leverSwitch }).Then("Complete"),
                World.State("Complete", new QuestComplete()));
            // The quest data and machine are assigned while the object is still inactive, so the
            // behaviour has them when it starts.
            var behaviour = questObject.AddComponent<QuestBehaviour>();
            behaviour.questData = quest;
            behaviour.fsm = fsm;
            // Gold and experience are captured before the quest starts, so the rewards can be
            // checked as differences: +50 gold and +30 experience.
            int gold = GameRun.Contexts.gameState.gold.value.currValue, exp = GameRun.Contexts.gameState.experience.value.currValue;
            questObject.SetActive(true);
            game.Frames(10);

            // Started: its title shows, and its state is saved as it moves on to the objective.
            Assert.True(GUI.questTitlePanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.Equal("The Old Lever", GUI.questTitlePanel.value.questTitleText.text);
            var saved = SaveGameManager.Instance.currSaveSlot.savedQuestData.questStates[quest.Guid];
            // Once Title has finished, the save already shows PullTheLever as the current state,
            // and the history holds only Title.
            Assert.Equal("PullTheLever", saved.currentFsmState);
            Assert.Equal(new[] { "Title" }, saved.fsmStateHistory);
            Assert.False(saved.completed);

            // Advanced: the player walks to the lever and pulls it.
            game.WalkRight(25);
            game.Press(Action.Interact);
            game.Frames(10);

            // The state is read from the slot again after the lever is pulled and not taken from
            // the earlier local.
            saved = SaveGameManager.Instance.currSaveSlot.savedQuestData.questStates[quest.Guid];
            Assert.True(saved.completed);
            Assert.True(SaveGameKeyData.currSaveFileInstance.ContainsKey(quest.questCompleteKey));
            // Completing the quest deactivates the quest object itself.
            Assert.False(questObject.activeSelf);
            Assert.Equal(gold + 50, GameRun.Contexts.gameState.gold.value.currValue);
            Assert.Equal(exp + 30, GameRun.Contexts.gameState.experience.value.currValue);
            Assert.True(GUI.questCompletePanelEntity.uIPanelDisplayStatus.isShowing);
            // The panel is already showing at completion, but its gold and experience texts are
            // checked only after 90 more frames.
            game.Frames(90);
            Assert.Equal("50", GUI.questCompletePanel.value.goldValue.text);
            Assert.Equal("30", GUI.questCompletePanel.value.expValue.text);
            game.AssertNoException();
        }

        [Fact]
        public void AQuestItemAwardedByTheQuestShowsItsPanelAndIsKeptWithItsKeyOnceConfirmed()
        {
            using var game = Overworld.Enter();
            var compass = QuestItemDatabase.Instance.GetEntry("quest-item-old-compass");
            var questObject = World.Object("OldLeverQuest", Vector3.zero);
            // A two-state machine: Reward awards the compass, then moves on to AfterReward, which
            // does nothing.
            var fsm = World.Fsm(questObject, true,
                World.State("Reward", new AwardQuestItem { questItem = compass }).Then("AfterReward"),
                World.State("AfterReward"));
            var behaviour = questObject.AddComponent<QuestBehaviour>();
            behaviour.questData = QuestDatabase.Instance.GetEntry("quest-old-lever");
            behaviour.fsm = fsm;
            questObject.SetActive(true);
            game.Frames(20);

            Assert.True(GUI.questItemAwardPanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.Equal("Old Compass", GUI.questItemAwardPanel.value.itemName.text);
            // While the award panel is up, input is in the UI state, and the item already counts
            // as awarded even though its key is not saved yet.
            Assert.Equal(InputState.UI, GameRun.Contexts.input.GetCurrentInputState());
            Assert.Contains(compass, Game.awardedQuestItems.value.GetAwardedQuestItems());
            Assert.False(SaveGameKeyData.currSaveFileInstance.ContainsKey(compass.key));

            // Only the confirm closes the panel, saves the item's key, returns input to World and
            // lets the machine reach AfterReward.
            game.Press(Action.Confirm);
            game.Frames(5);
            Assert.False(GUI.questItemAwardPanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.True(SaveGameKeyData.currSaveFileInstance.ContainsKey(compass.key));
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
            Assert.Equal("AfterReward", fsm.Fsm.ActiveStateName);
            game.AssertNoException();
        }

        /// <summary>
        /// Records the count's value at the moment its state is entered. A seen value of -1 means
        /// the state was never entered.
        /// </summary>
        class ReadCount : FsmStateAction { public FsmInt count; public int seen = -1; public override void OnEnter() => seen = count.Value; }

        [Fact]
        public void AKeyCheckStoresTheKeyCountBeforeTheStateItLeadsToReadsIt()
        {
            using var game = Overworld.Enter();
            var doneKey = QuestDatabase.Instance.GetEntry("quest-old-lever").questCompleteKey;
            SaveGameKeyData.currSaveFileInstance.AddKey(doneKey);
            // The count starts at 5, so a value that was never overwritten cannot be mistaken for
            // the stored 1.
            var count = new FsmInt { Value = 5 };
            var read = new ReadCount { count = count };
            var questObject = World.Object("KeyCheck", Vector3.zero);
            // Only doneKey out of the two checked keys is saved, so the check fires Some with a
            // count of 1. Seeing 1 in the Some state proves the count was stored before the
            // transition.
            World.Fsm(questObject, false,
                World.State("Check", new CheckIfKeysObtained { keys = new FsmArray { Values = new object[] { doneKey, KeyDatabase.Instance.GetEntry("key-catuga-cave") } },
                    onSomeKeysObtained = FsmEvent.GetFsmEvent("Some"), storeKeyCountValue = count }).On("Some", "Some"),
                World.State("Some", read));
            questObject.SetActive(true);
            game.Frames(3);

            Assert.Equal(1, read.seen);
            game.AssertNoException();
        }
    }
}
