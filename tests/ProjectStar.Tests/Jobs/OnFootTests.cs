using Rewired;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The player on foot, from the host's first scene, through the game's own input systems.</summary>
    public class OnFootTests
    {
        /// <summary>
        /// Resolved on each read from the current run's contexts, so every test sees the player
        /// entity of its own GameRun.
        /// </summary>
        static GameEntity Player1 => GameRun.Contexts.game.GetEntityWithPlayerId(0);

        [Fact]
        public void MovingRightMovesPlayer1RightAndTheCameraFollowsUntilReleased()
        {
            using var game = new GameRun();
            // The start position is read only after a few frames, once the first scene has run its
            // setup.
            game.Frames(5);
            var start = Player1.transform.value.position;

            ReInput.SetAxis(0, Action.Move_Horizontal, 1f);
            game.Frames(30);

            var moved = Player1.transform.value.position;
            Assert.True(moved.x > start.x + 1f, $"player 1 at {moved}, started at {start}");
            // Only the horizontal axis is pushed, so depth must stay the same to three decimals.
            Assert.Equal(start.z, moved.z, 3);
            Assert.True(Player1.isMoving);
            Assert.Equal(GameConfig.Instance.player.maxMoveSpeed, Player1.moveSpeed.value, 3);
            // After 30 frames the camera's x matches the player's to three decimals, so the follow
            // leaves no offset on x.
            Assert.Equal(moved.x, GameRun.Contexts.view.cameraRoot.value.mainCam.transform.position.x, 3);

            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            game.Frames(20);
            var stopped = Player1.transform.value.position;
            // The 20 frames let the player come to rest; the 5 more must leave the position
            // unchanged, which proves a stop and not a slowdown.
            game.Frames(5);
            Assert.False(Player1.isMoving);
            Assert.Equal(0f, Player1.moveSpeed.value);
            Assert.Equal(stopped, Player1.transform.value.position);
            game.AssertNoException();
        }

        [Fact]
        public void SwapWeaponSwitchesBetweenTheTwoNakedWeaponsAndBack()
        {
            using var game = new GameRun();
            game.Frames(5);
            var items = Player1.equippedItems.value;
            items.GetActiveWeapon(out var first);

            Scenes.Press(game, Action.SwapWeapon);
            items.GetActiveWeapon(out var second);
            Scenes.Press(game, Action.SwapWeapon);
            items.GetActiveWeapon(out var third);

            Assert.Equal(GameConfig.Instance.player.nakedRangeWeapon, first.itemData);
            Assert.Equal(GameConfig.Instance.player.nakedMeleeWeapon, second.itemData);
            // Two swaps must come back to the very same item, not just an item with the same data.
            Assert.Equal(first, third);
            // Each press's command is consumed within that press.
            Assert.False(Player1.hasSwapWeaponCommand);
            game.AssertNoException();
        }

        [Fact]
        public void RollAndInteractCreateTheCommandsTheirHandlersTake()
        {
            using var game = new GameRun();
            game.Frames(5);

            ReInput.SetAxis(0, Action.Move_Vertical, 1f);
            ReInput.SetButton(0, Action.Roll, true);
            game.Frames(2);

            // The roll goes the way the stick points, and the animator parameters system takes it (the roll state starts it).
            Assert.Equal(new Vector3(0, 0, 1), Player1.rollCommand.direction);
            Assert.True(Player1.rollCommand.processed);
            // Holding roll while the stick is pushed counts as sprinting, and letting go ends it.
            Assert.True(Player1.isSprinting);
            ReInput.SetButton(0, Action.Roll, false);
            game.Frames(2);
            Assert.False(Player1.isSprinting);

            ReInput.SetButton(0, Action.Interact, true);
            game.Frames(2);
            // The id the interactables listen for by default (InteractableBehaviour.interactionInputActionID).
            Assert.Equal(16, Player1.interactCommand.inputActionID);
            Assert.Equal(PressMode.Regular, Player1.interactCommand.pressMode);
            game.AssertNoException();
        }

        [Fact]
        public void TheRollStateRollsPlayer1TheWayTheStickPointedOnceLetGo()
        {
            using var game = new GameRun();
            game.Frames(5);
            var start = Player1.transform.value.position;
            ReInput.SetAxis(0, Action.Move_Vertical, -1f);
            ReInput.SetButton(0, Action.Roll, true);
            game.Frames(2);
            ReInput.SetAxis(0, Action.Move_Vertical, 0f);
            ReInput.SetButton(0, Action.Roll, false);

            // The animator enters the roll state on the roll trigger and updates it each frame of the roll.
            var animator = Player1.animator.value;
            var roll = animator.GetBehaviour<PlayerRollAnimatorStateBehaviour>();
            roll.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.True(Player1.isRolling);
            // Entering the roll state consumes the roll command.
            Assert.False(Player1.hasRollCommand);
            Assert.Equal(1, Player1.rollCount.value);
            // The facing is the stick's direction at the press (-z), though the stick was let go
            // before the state began.
            Assert.Equal(new Vector3(0, 0, -1), Player1.facing.value);
            var blocked = AnimationFlags.CannotMove | AnimationFlags.CannotAttack | AnimationFlags.CannotRoll | AnimationFlags.CannotCastSpell;
            Assert.Equal(blocked, Player1.animationFlags.value & blocked);
            for (int i = 0; i < 18; i++)
            {
                roll.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
                game.Frames(1);
            }

            // The roll's speed, from 14 down to 6 over 0.3 s, carries player 1 about 3 units with the stick let go.
            var rolled = Player1.transform.value.position;
            // If the speed falls evenly, its mean of (14 + 6) / 2 = 10 over 0.3 s gives 3 units,
            // checked to within 0.3 either way.
            Assert.InRange(start.z - rolled.z, 2.7f, 3.3f);
            Assert.Equal(start.x, rolled.x, 3);
            game.AssertNoException();
        }
    }
}
