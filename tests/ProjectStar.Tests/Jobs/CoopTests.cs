/*
 * Joining drives the same path a player would take: a joystick is connected, the add-player prompt
 * event is raised, and Interact is pressed on whichever Rewired player holds the new joystick.
 * Frame waits between the steps let the prompt open and the join system spawn player 2.
 * JoinWithAJoystick is internal so the combat tests can reuse it for their co-op cases.
 */
using System;
using Rewired;
using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Co-op: the add-player prompt, a second player's joystick claiming player 2, player 2 spawned beside player 1.</summary>
    public class CoopTests
    {
        /// <summary>A joystick plugged in, the add-player prompt raised (as the summon interactable raises it) and a button pressed on it.</summary>
        internal static void JoinWithAJoystick(GameRun game)
        {
            // A fresh Guid keeps the joystick's identity new on every call.
            var joystick = ReInput.ConnectJoystick("Gamepad", Guid.NewGuid());
            game.Frames(2);
            GameRun.Contexts.game.CreatePromptAddPlayerEvent();
            game.Frames(30);
            // The holding player is looked up rather than assumed, since Rewired decides which
            // player receives the new joystick.
            var holder = System.Linq.Enumerable.First(ReInput.players.AllPlayers, p => p.controllers.ContainsController(joystick));
            ReInput.SetButton(holder.id, RewiredConsts.Action.Interact, true, ControllerType.Joystick);
            game.Frames(2);
            ReInput.SetButton(holder.id, RewiredConsts.Action.Interact, false, ControllerType.Joystick);
            game.Frames(30);
        }

        [Fact]
        public void ASecondPlayerJoinsWithAJoystick()
        {
            using var game = Overworld.Enter();
            var player2Object = GameRun.Contexts.game.secondPlayer.value;
            // Player 2's object exists from the start but stays inactive until the join.
            Assert.False(player2Object.activeSelf);

            JoinWithAJoystick(game);

            var player2 = Overworld.Player(1);
            Assert.NotNull(player2);
            Assert.True(player2Object.activeInHierarchy);
            Assert.True(GameRun.Contexts.gameState.isCoOpMode);
            // After the join, the first connected joystick belongs to Rewired player 1, which
            // drives player 2.
            Assert.Contains(ReInput.controllers.Joysticks[0], ReInput.players.GetPlayer(1).controllers.Joysticks);
            // Player 2 spawns at least the configured minimum distance from player 1 and within 3
            // units of it.
            Assert.InRange(Vector3.Distance(player2.transform.value.position, Overworld.Player(0).transform.value.position), GameConfig.Instance.player.minimumDistanceFromP1, 3f);
            game.AssertNoException();
        }
    }
}
