using Xunit;

namespace ProjectStar.Tests.OwnGame
{
    [Collection("Unity engine")]
    public class InputContextExtensionsTests
    {
        /// <summary>
        /// A new input context with World as the only state on its stack, which every command below
        /// starts from.
        /// </summary>
        static InputContext WorldInput()
        {
            var input = new Contexts().input;
            input.SetInputStack(new InputStack());
            input.inputStack.value.Push(InputState.World);
            input.SetInputStackLastUpdatedTimer(0f, 5);
            return input;
        }

        [Fact]
        public void PushAndPopMoveTheCurrentStateAndRaiseTheUpdateWithBothStates()
        {
            var input = WorldInput();

            // Creating the command applies it at once: the state, the update event and the frame
            // counter change before any system runs.
            var command = input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

            Assert.Equal(InputState.UI, input.GetCurrentInputState());
            Assert.Equal(InputState.World, input.inputStackUpdatedEvent.prev);
            Assert.Equal(InputState.UI, input.inputStackUpdatedEvent.curr);
            Assert.Equal(0, input.inputStackLastUpdatedTimer.framesSinceLastUpdate);
            Assert.Equal(InputStateCommand.Push, command.inputStateCommand.value);
            Assert.Equal(InputState.UI, command.inputStateCommand.state);

            input.CreateInputStateCommand(InputStateCommand.Pop);

            Assert.Equal(InputState.World, input.GetCurrentInputState());
            // The event's prev is the state just popped, UI.
            Assert.Equal(InputState.UI, input.inputStackUpdatedEvent.prev);
        }

        [Fact]
        public void PopWithAStateRemovesItBelowTheTopAndSetLeavesOnlyTheState()
        {
            var input = WorldInput();
            input.CreateInputStateCommand(InputStateCommand.Push, InputState.System);
            input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

            // Popping with a state removes that state wherever it sits, here below UI, and leaves
            // the top as it was.
            input.CreateInputStateCommand(InputStateCommand.Pop, InputState.System);

            Assert.Equal(InputState.UI, input.GetCurrentInputState());
            // The internal list runs from top to bottom.
            Assert.Equal(new[] { InputState.UI, InputState.World }, input.inputStack.value.GetInternalList());

            // Set clears every state, including those below the top, and leaves only the given
            // one.
            input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);

            Assert.Equal(new[] { InputState.World }, input.inputStack.value.GetInternalList());
        }

        [Fact]
        public void RefreshKeepsTheStackButStillRaisesTheUpdate()
        {
            var input = WorldInput();

            // Refresh leaves the stack as it is but still raises the event, with prev equal to
            // curr, and resets the frame counter.
            input.CreateInputStateCommand(InputStateCommand.Refresh);

            Assert.Equal(new[] { InputState.World }, input.inputStack.value.GetInternalList());
            Assert.Equal(InputState.World, input.inputStackUpdatedEvent.prev);
            Assert.Equal(InputState.World, input.inputStackUpdatedEvent.curr);
            Assert.Equal(0, input.inputStackLastUpdatedTimer.framesSinceLastUpdate);
        }
    }
}
