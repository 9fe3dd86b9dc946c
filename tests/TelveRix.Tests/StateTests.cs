/*
 * Tests for the state machine base classes, using a chain of three pages A, B and C plus an
 * unchained X, where B skips itself on entry. A key press is simulated by executing a soft-key
 * command on the logic context, running one UpdateState and then resetting the command, so each
 * press acts once. The log records enter and leave calls. It shows that a skipped state is entered
 * but never left, and that aborting inside the machine's own Enter ends it before any state is
 * entered.
 */
using System.Collections.Generic;
using TordeRio.Dix.InstallerApplication.Container;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;
using Xunit;

namespace TelveRix.Tests
{
    public class StateTests
    {
        /// <summary>
        /// Page A waits for a key; B skips itself; C waits, Next from C ends the machine.
        /// </summary>
        private class PageState : DixState
        {
            private readonly List<string> log;
            private readonly bool skip;

            public PageState(string name, List<string> log, bool skip)
            {
                Name = name;
                this.log = log;
                this.skip = skip;
            }

            public override DixState Enter()
            {
                log.Add("enter " + Name);
                // SkipState moves on in the current direction, so B is passed both going Next and
                // going Prev.
                return skip ? SkipState() : base.Enter();
            }

            public override void Leave()
            {
                log.Add("leave " + Name);
                base.Leave();
            }

            public override DixState UpdateState(UpdateStateArgs args)
            {
                // The next state comes only from the current state's soft keys; no other input is
                // read.
                return CheckSoftKeys();
            }
        }

        private class TestMachine : DixStateMachine
        {
            public bool AbortOnEnter;

            public TestMachine(List<string> log)
            {
                States.Add(new PageState("A", log, false));
                States.Add(new PageState("B", log, true));
                States.Add(new PageState("C", log, false));
                // The false argument adds X without linking it to C, so X has no StatePrev but
                // still knows its machine.
                States.Add(new PageState("X", log, false), false);
                // States.FirstState is the first state added, A.
                StartState = States.FirstState;
            }

            public override void Enter()
            {
                base.Enter();
                if (AbortOnEnter)
                {
                    AbortStatemachine();
                }
            }
        }

        private static void Press(DixStateLogicContext context, DixStateMachine machine, string key)
        {
            context.ExecuteStateCommand(key);
            machine.UpdateState(new UpdateStateArgs());
            // Clearing the command keeps a later UpdateState from acting on the same key again.
            context.Command.Reset();
        }

        [Fact]
        public void AddChainsOnlyChainedStates()
        {
            TestMachine machine = new TestMachine(new List<string>());
            Assert.Same(machine.States[1], machine.States[0].StateNext);
            Assert.Same(machine.States[1], machine.States[2].StatePrev);
            Assert.Null(machine.States[2].StateNext);
            Assert.Null(machine.States[3].StatePrev);
            Assert.Same(machine, machine.States[3].MyStateMachine);
        }

        [Fact]
        public void SkippedStateIsPassedBothWaysAndNullEndsTheMachine()
        {
            List<string> log = new List<string>();
            TestMachine machine = new TestMachine(log);
            DixStateLogicContext context = new DixStateLogicContext(new StateFormContainerFactory(), false);

            machine.EnterIntern(context);
            Assert.Same(machine.States[0], machine.CurrentState);
            Press(context, machine, "Next");
            Assert.Same(machine.States[2], machine.CurrentState);
            Press(context, machine, "Prev");
            Assert.Same(machine.States[0], machine.CurrentState);
            // B appears in both directions only as "enter B", because a skipping state is never
            // left. C is left on Prev, and A is entered again.
            Assert.Equal(new[] { "enter A", "leave A", "enter B", "enter C", "leave C", "enter B", "enter A" }, log);

            // Esc from A yields no next state, which finishes the machine.
            Press(context, machine, "Esc");
            Assert.True(machine.Finished());
        }

        [Fact]
        public void AbortInEnterEndsBeforeTheStartState()
        {
            List<string> log = new List<string>();
            TestMachine machine = new TestMachine(log) { AbortOnEnter = true };
            machine.EnterIntern(new DixStateLogicContext(new StateFormContainerFactory(), false));
            Assert.True(machine.Finished());
            // AbortStatemachine runs after base.Enter but before the start state is entered, so
            // nothing is logged.
            Assert.Empty(log);
        }
    }
}
