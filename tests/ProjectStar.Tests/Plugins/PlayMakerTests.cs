using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.Plugins
{
    [Collection("Engine")]
    public class PlayMakerTests
    {
        /// <summary>Finishes after the given number of updates (0: in OnEnter).</summary>
        class StepAction : FsmStateAction
        {
            public int finishAfter, entered, updates, exited;
            public override void OnEnter() { entered++; if (finishAfter == 0) Finish(); }
            public override void OnUpdate() { if (++updates == finishAfter) Finish(); }
            public override void OnExit() { exited++; }
        }

        static FsmState State(Fsm fsm, string name, FsmStateAction action, params (string evt, string to)[] transitions)
        {
            var state = new FsmState(fsm) { Name = name, Actions = new[] { action } };
            state.Transitions = System.Array.ConvertAll(transitions, t => new FsmTransition { FsmEvent = FsmEvent.GetFsmEvent(t.evt), ToState = t.to });
            return state;
        }

        [Fact]
        public void ActionRunsUntilFinishedThenFinishedMovesToNextState()
        {
            var wait = new StepAction { finishAfter = 2 };
            var instant = new StepAction { finishAfter = 0 };
            var last = new StepAction { finishAfter = -1 };
            var fsm = new Fsm { StartState = "A" };
            fsm.States = new[]
            {
                State(fsm, "A", wait, ("FINISHED", "B")),
                State(fsm, "B", instant, ("FINISHED", "C")),
                State(fsm, "C", last),
            };
            var entered = new List<string>();
            fsm.StateChanged += s => entered.Add(s.Name);
            new GameObject("fsm").AddComponent<PlayMakerFSM>().Fsm = fsm;

            Engine.RunFrame();
            Assert.Equal("A", fsm.ActiveStateName);
            Assert.Equal((1, 1, 0), (wait.entered, wait.updates, wait.exited));

            Engine.RunFrame();
            // B's action finishes as it is entered, so the machine goes on to C in the same frame.
            Assert.Equal("C", fsm.ActiveStateName);
            Assert.Equal((2, 1), (wait.updates, wait.exited));
            Assert.Equal((1, 0, 1), (instant.entered, instant.updates, instant.exited));
            Assert.Equal(new[] { "A", "B", "C" }, entered);
            Assert.Equal("B", fsm.PreviousActiveState.Name);
        }

        [Fact]
        public void EventFollowsOnlyTheActiveStatesTransition()
        {
            var held = new StepAction { finishAfter = -1 };
            var fsm = new Fsm { StartState = "A" };
            fsm.States = new[] { State(fsm, "A", held, ("GO", "B")), State(fsm, "B", new StepAction { finishAfter = -1 }) };
            fsm.Start();

            fsm.Event(FsmEvent.GetFsmEvent("OTHER"));
            fsm.Event((FsmEvent)null);
            Assert.Equal("A", fsm.ActiveStateName);

            fsm.Event(FsmEvent.GetFsmEvent("GO"));
            Assert.Equal("B", fsm.ActiveStateName);
            Assert.Equal(1, held.exited);
        }

        [Fact]
        public void ManuallyUpdatedMachineIsNotTickedByItsComponent()
        {
            var action = new StepAction { finishAfter = -1 };
            var fsm = new Fsm { StartState = "A", ManualUpdate = true };
            fsm.States = new[] { State(fsm, "A", action) };
            new GameObject("manual").AddComponent<PlayMakerFSM>().Fsm = fsm;

            Engine.RunFrame();
            Engine.RunFrame();
            Assert.Equal((1, 0), (action.entered, action.updates));

            fsm.Update();
            Assert.Equal(1, action.updates);
        }
    }
}
