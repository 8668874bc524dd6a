using System.Collections.Generic;
using Rewired;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.Plugins
{
    [Collection("Engine")]
    public class RewiredTests
    {
        [Fact]
        public void FedButtonIsPressedFromTheNextFrameAndRaisesEachEventOnce()
        {
            const int action = 901;
            var player = ReInput.players.GetPlayer(1);
            var events = new List<InputActionEventType>();
            System.Action<InputActionEventData> record = data => events.Add(data.eventType);
            player.AddInputEventDelegate(record, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, action);
            player.AddInputEventDelegate(record, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, action);

            ReInput.SetButton(1, action, true, ControllerType.Joystick);
            Assert.False(player.GetButtonDown(action));
            Engine.RunFrame();
            Assert.True(player.GetButtonDown(action));
            Engine.RunFrame();
            Engine.RunFrame();
            Assert.False(player.GetButtonDown(action));
            ReInput.SetButton(1, action, false);
            Engine.RunFrame();

            Assert.Equal(new[] { InputActionEventType.ButtonJustPressed, InputActionEventType.ButtonJustReleased }, events);
            player.RemoveInputEventDelegate(record, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, action);
            player.RemoveInputEventDelegate(record, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, action);
        }

        [Fact]
        public void HeldButtonRepeatsOnPressThenAtTheRepeatRateAfterTheDelay()
        {
            const int action = 902;
            var player = ReInput.players.GetPlayer(0);
            var behavior = ReInput.mapping.GetInputBehaviors(0)[0];
            behavior.buttonRepeatDelay = 0.26f;
            behavior.buttonRepeatRate = 5f;
            int repeats = 0;
            System.Action<InputActionEventData> count = data => repeats++;
            player.AddInputEventDelegate(count, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, action);

            ReInput.SetButton(0, action, true);
            Engine.RunFrame();
            Assert.Equal(1, repeats);
            for (int i = 0; i < 59; i++) Engine.RunFrame();
            ReInput.SetButton(0, action, false);
            Engine.RunFrame();

            // Held just under 1 s at 60 frames/s: repeats at 0.26, 0.46, 0.66 and 0.86 s.
            Assert.Equal(5, repeats);
            player.RemoveInputEventDelegate(count, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, action);
        }
    }
}
