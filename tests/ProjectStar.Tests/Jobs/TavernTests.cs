using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The tavern's wanted posters and tales, as the scene holds them: their owners with the game's FSM actions.</summary>
    public class TavernTests
    {
        static GameObject Child(GameObject parent, string name, Vector3 offset)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = offset;
            return go;
        }

        /// <summary>A wanted poster on the tavern wall: its renderers, the spot its reward chest appears at, and its FSM.</summary>
        static (GameObject poster, PlayMakerFSM fsm) Poster(TavernWantedPosterData data, Vector3 position)
        {
            var go = World.Object("WantedPoster", position);
            var poster = go.AddComponent<TavernWantedPosterBehaviour>();
            poster.wantedPosterData = data;
            poster.visualsContainer = Child(go, "Visuals", Vector3.zero);
            SpriteRenderer Renderer(string name) => Child(poster.visualsContainer, name, Vector3.zero).AddComponent<SpriteRenderer>();
            (poster.shadow, poster.posterBackground, poster.posterDetails, poster.stamp) = (Renderer("Shadow"), Renderer("Poster"), Renderer("Portrait"), Renderer("Stamp"));
            var rewardSpot = new FsmGameObject { Value = Child(go, "RewardSpot", new Vector3(3, 0, -1)) };
            var fsm = World.Fsm(go, false,
                World.State("Check", new WantedPosterCheckCompletionStatus { wantedPoster = poster, onIncompleteEvent = FsmEvent.GetFsmEvent("INCOMPLETE"),
                    onUnclaimedEvent = FsmEvent.GetFsmEvent("UNCLAIMED"), onClaimedEvent = FsmEvent.GetFsmEvent("CLAIMED") })
                    .On("INCOMPLETE", "NotYet").On("UNCLAIMED", "Reward").On("CLAIMED", "Claimed"),
                World.State("NotYet", new WantedPosterSetVisualsState { wantedPoster = poster }),
                World.State("Reward", new SpawnWantedPosterReward { wantedPoster = poster, targetSpawnLocation = rewardSpot, storeSpawnedChest = new FsmGameObject() }).Then("WaitForChest"),
                World.State("WaitForChest", new WantedPosterWaitForChestOpen { wantedPoster = poster }).Then("Complete"),
                World.State("Complete", new WantedPosterComplete { wantedPoster = poster }),
                World.State("Claimed", new WantedPosterSetVisualsState { wantedPoster = poster }));
            World.Interactable<FSMInteractableBehaviour>(go).fsm = fsm;
            go.SetActive(true);
            return (go, fsm);
        }

        [Fact]
        public void AWantedPosterWhoseTargetIsDefeatedSpawnsItsRewardChestAndIsClaimedOnceTheChestIsOpened()
        {
            using var game = World.Enter();
            var data = TavernWantedPosterDatabase.Instance.GetEntry("poster-giant-crab");
            var (poster, fsm) = Poster(data, World.Beside(4));
            game.WalkRight(25);

            // Before the crab is defeated the poster has nothing to give.
            game.Press(Action.Interact);
            game.Frames(30);
            Assert.Empty(Object.FindObjectsOfType<ChestData>());

            SaveGameKeyData.currSaveFileInstance.AddKey(data.requiredKeyToComplete);
            game.Frames(120);
            game.Press(Action.Interact);
            game.Frames(30);
            var chest = Object.FindObjectsOfType<ChestData>().Single();
            Assert.Same(data.reward.rewardChestId, chest.chestID);
            Assert.Equal("WaitForChest", fsm.Fsm.ActiveStateName);

            // The player walks up to the chest, facing it, and opens it: the poster is claimed and the chest drops its gold.
            Scenes.WalkTo(game, chest.transform.position + Vector3.left);
            game.Press(Action.Interact);
            game.Frames(60);
            Assert.True(SaveGameChestID.currSaveFileInstance.ContainsKey(chest.chestID));
            Assert.True(SaveGameTavernWantedPosterData.currSaveFileInstance.ContainsPoster(data));
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.WANTED_POSTERS_COMPLETED]);
            Assert.Equal(100, Object.FindObjectOfType<CollectibleGoldBehaviour>().value);
            Assert.False(fsm.enabled);
            game.AssertNoException();
        }
    }
}
