/*
 * Declares an internal (sender, args) handler delegate and an internal interface for entering,
 * updating and leaving a DixState. Entering takes a logic context, updating takes UpdateStateArgs,
 * and both return a DixState. The interface also links a state to its machine and to its calling,
 * called and embedding states, and it accepts timers and counters.
 */
using System;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Log;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.State
{
  internal delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);

	/// <summary>
	/// Interface used afterward creating the state machine only
	/// </summary>
	internal interface IInternalAccessorDixState
	{
		DixState EnterIntern(DixStateLogicContext stateContext);
		DixState UpdateStateIntern(UpdateStateArgs args);
		void LeaveIntern();
		DixStateMachine MyStateMachine { get; set; }
		DixState StateCalling { get; set; }
		DixState StateCalled { get; set; }
		DixState EmbeddingState { get; set; }
		Type ActiveForm { get; }
		void AddStateTimer(DixStateTimer timer);
		void AddStateCounter(DixStateCounter counter);
	}
}
