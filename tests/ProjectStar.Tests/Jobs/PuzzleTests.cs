/*
 * Checks the hit-combo puzzle behind the "puzzle-three-stones" answer by reading the state of the
 * game entity that holds that answer. The first test builds the answer's pieces as destructible
 * scene objects and hits them by moving player 1 beside each one and making a radial attack. It
 * then tries a wrong order followed by the right one. The other two tests work through save data:
 * one restores puzzle states from saved loot chest IDs, and one writes a slot holding a completed
 * answer to disk and loads it back.
 */
using System.Linq;
using Gardaro.ProjectStar;
using ProjectStar;
using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>A hit-combo puzzle as the scene holds it: its pieces, each a HitComboPuzzlePiece naming its PuzzlePieceID.</summary>
    public class PuzzleTests
    {
        /// <summary>
        /// This is expression-bodied, so the context is read again on every access instead of once
        /// when the class loads.
        /// </summary>
        static GameContext Game => GameRun.Contexts.game;

        /// <summary>
        /// Puts a box collider on the Destructible layer and turns on endlessHits, because the
        /// first test hits every piece twice, once in each attempt.
        /// </summary>
        static HitComboPuzzlePiece Piece(PuzzlePieceID id, Vector3 position)
        {
            var go = World.Object(id.Guid, position);
            var coll = go.AddComponent<BoxCollider>();
            go.layer = LayerMask.NameToLayer("Destructible");
            var piece = go.AddComponent<HitComboPuzzlePiece>();
            piece.puzzlePieceID = id;
            piece.coll = coll;
            piece.destructibleInfo.endlessHits = true;
            // Activation comes last, so whatever the components do on enabling already sees the ID
            // and collider in place.
            go.SetActive(true);
            return piece;
        }

        /// <summary>The player stands beside the piece and swings, as its attack's animation event makes the hit.</summary>
        static void Hit(GameRun game, HitComboPuzzlePiece piece)
        {
            var player = World.Player1;
            // Standing one unit left of the piece keeps it inside the attack's 1.5 radius. The
            // pieces sit 10 units apart, so no other piece is reached.
            player.transform.value.position = piece.transform.position + Vector3.left;
            World.RadialAttack(player, 1.5f);
            // Five frames let the hit be handled before the caller asserts the puzzle state.
            game.Frames(5);
        }

        [Fact]
        public void HittingThePiecesInTheAnswersOrderSolvesThePuzzleAndDropsItsLoot()
        {
            using var game = Overworld.Enter();
            var answer = (HitComboPuzzleAnswerData)PuzzleAnswerDatabase.Instance.GetEntry("puzzle-three-stones");
            // Keeps the piece IDs in table order. The pieces are named a, c, b, so hitting a, c, b
            // follows the table and hitting a, b, c does not.
            var ids = answer.hitSeqCountInfoTable.Select(i => i.puzzlePieceID).ToArray();
            var a = Piece(ids[0], new Vector3(10, 0, 10));
            var c = Piece(ids[1], new Vector3(20, 0, 10));
            var b = Piece(ids[2], new Vector3(30, 0, 10));
            game.Frames(5);
            var puzzle = Game.GetEntityWithPuzzleAnswer(answer);
            Assert.Equal(PuzzleAnswerState.Idle, puzzle.puzzleAnswerState.value);

            // Out of order: once every piece is hit the attempt resets.
            Hit(game, a);
            // A single hit moves the puzzle from Idle to Activated before anything about the order
            // is known.
            Assert.Equal(PuzzleAnswerState.Activated, puzzle.puzzleAnswerState.value);
            Hit(game, b);
            Hit(game, c);
            Assert.Equal(PuzzleAnswerState.Idle, puzzle.puzzleAnswerState.value);
            // All 3 entries are live again, so the failed attempt restored the whole sequence.
            Assert.Equal(3, puzzle.puzzleAnswer.liveAnswers.Count);

            // In order: solved, recorded once, and its loot drops.
            Hit(game, a);
            Hit(game, c);
            Hit(game, b);
            // Thirty frames give the completion time to record the answer and drop its chest.
            game.Frames(30);
            Assert.Equal(PuzzleAnswerState.Completed, puzzle.puzzleAnswerState.value);
            Assert.True(SaveGameCompletedPuzzleAnswerData.currSaveFileInstance.ContainsKey(answer));
            // The counter reads 1 after two attempts, so only the solved one was counted.
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.PUZZLES_COMPLETED]);
            var rewardChest = Object.FindObjectsOfType<ChestData>().Single(chest => chest.chestID == answer.lootTable.list[0].chestID);
            // The reward chest stands at b's x (to 3 decimal places), and b is the last piece hit.
            Assert.Equal(b.transform.position.x, rewardChest.transform.position.x, 3);
            game.AssertNoException();
        }

        [Fact]
        public void RestoringTheSaveKeepsAnUnlootedAnswerOpenAndDeactivatesALootedOne()
        {
            using var game = Overworld.Enter();
            var answer = PuzzleAnswerDatabase.Instance.GetEntry("puzzle-three-stones");
            // With none of the answer's chest IDs saved, restoring leaves the answer Idle.
            PuzzleHelper.RestorePuzzleStates();
            Assert.Equal(PuzzleAnswerState.Idle, Game.GetEntityWithPuzzleAnswer(answer).puzzleAnswerState.value);

            // Saving every loot chest ID of the answer marks it as looted, so the second restore
            // turns it Deactivated.
            foreach (var chestId in answer.GetLootChestIDTable())
                SaveGameChestID.currSaveFileInstance.AddChestID(chestId);
            PuzzleHelper.RestorePuzzleStates();
            Assert.Equal(PuzzleAnswerState.Deactivated, Game.GetEntityWithPuzzleAnswer(answer).puzzleAnswerState.value);
            game.AssertNoException();
        }

        [Fact]
        public void ASolvedAnswerIsStillSolvedInTheSaveLoadedBack()
        {
            using var game = Overworld.Enter();
            var answer = PuzzleAnswerDatabase.Instance.GetEntry("puzzle-three-stones");
            SaveGameCompletedPuzzleAnswerData.currSaveFileInstance.AddKey(answer);
            var save = SaveGameManager.Instance.currSaveSlot;
            // The slot is written to disk and read back by its path and index, so the key is
            // checked in the reloaded copy and not in the slot held in memory.
            save.SaveToFile();
            Assert.True(SaveGameManager.LoadFromFile(save.SavePath, save.saveSlotIndex).savedGameCompletedPuzzleAnswerData.ContainsKey(answer));
            game.AssertNoException();
        }
    }
}
