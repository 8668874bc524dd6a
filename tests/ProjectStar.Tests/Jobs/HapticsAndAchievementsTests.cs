using System;
using HutongGames.PlayMaker;
using Steamworks;
using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    public class HapticsAndAchievementsTests
    {
        [Fact]
        public void AVibrationPresetReachesThePlayersJoystickAndFadesOut()
        {
            using var game = new GameRun();
            game.Frames(5);
            var pad = Rewired.ReInput.ConnectJoystick("Pad", Guid.NewGuid());
            game.Frames(2);
            // A cut-scene's state machine rumbles the pads with the Medium preset (intensity 0.6 held for 0.25 s).
            var cutScene = new GameObject("CutScene");
            // The object stays inactive until its states are set, so the FSM wakes with the Rumble
            // state already in place.
            cutScene.SetActive(false);
            var fsm = cutScene.AddComponent<PlayMakerFSM>();
            fsm.Fsm.States = new[] { new FsmState(fsm.Fsm) { Name = "Rumble", Actions = new FsmStateAction[] { new SetInputVibration { vibrationPreset = VibrationPresetReferences.Medium } } } };
            cutScene.SetActive(true);

            // The pad is checked on both motors (0 and 1), and both carry the preset's 0.6
            // intensity.
            game.Frames(8);
            Assert.Equal(0.6f, pad.GetVibration(0), 3);
            Assert.Equal(0.6f, pad.GetVibration(1), 3);
            // Thirty more frames are taken to outlast the preset's 0.25 s hold, so the vibration
            // has faded back to zero.
            game.Frames(30);
            Assert.Equal(0f, pad.GetVibration(0));
            game.AssertNoException();
        }

        [Fact]
        public void GoldGainedPastTheAchievementsThresholdUnlocksItOnThePlatform()
        {
            using var game = new GameRun();
            game.Frames(5);
            var gold = GameRun.Contexts.gameState.gold.value;
            // "Obtain Gold" (id 2) unlocks at 1000 gold gained; its stat is the condition's name.
            gold.currValue += 600;
            game.Frames(1);
            Assert.True(SteamUserStats.GetStat("OBTAIN_GOLD", out int gained));
            Assert.Equal(600, gained);
            SteamUserStats.GetAchievement("2", out bool unlocked);
            Assert.False(unlocked);

            // The second 600 brings the gained total to 1200, past the 1000 threshold, so only now
            // does achievement "2" unlock.
            gold.currValue += 600;
            game.Frames(1);
            SteamUserStats.GetAchievement("2", out unlocked);
            Assert.True(unlocked);
            game.AssertNoException();
        }
    }
}
