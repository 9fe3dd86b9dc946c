using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.State
{
    //kapselt den zugriff auf DixStateFormManager und die Forms und die SoftKeys
    internal class DixStateClient
	{

		/// <summary>
		/// wird von DixState verwendet
		/// </summary>
		public DixStateFormManager FormManager;

		/// <summary>
		/// wird von dixstate verwendet
		/// </summary>
		public DixStateCommand Command;


        /// <summary>
        /// The form manager and command are created in the constructor because the context reads
        /// Command as soon as the client exists.
        /// </summary>
        public DixStateClient(DixStateLogicContext stateContext)
		{


            this.stateContext = stateContext;

			this.FormManager = new DixStateFormManager(stateContext);

			//muss initialisiert sein wird im ctxt verwendet
			this.Command = new DixStateCommand(stateContext, "");

		    this.PerformanceMeasure = new DixStatePerformanceMeasure(stateContext.LogPrefix + "FormManager");

		}

		/// <summary>
		/// Start
		/// </summary>
		/// <param name="sm"></param>
		public void Start(IDixStateMachine sm)
		{
			DIX.Log.WriteLine("DixStateClientStart(IDixStateMachine sm)sm= " + sm.ToString() , new object[] {});

			this.stateContext.StartStateMachine = sm;
		}

		/// <summary>
		/// UpdateState
		/// </summary>
		/// <param name="args"></param>
		public void UpdateState(UpdateStateArgs args)
		{

		    // Times every form update so the cost of each tick can be logged under the context's
		    // prefix.
		    PerformanceMeasure.TickBegin();

		    FormManager.UpdateForms(args);

		    PerformanceMeasure.TickEnd();
		}


        internal DixStateLogicContext stateContext;

        // ReSharper disable once InconsistentNaming
        private DixStatePerformanceMeasure PerformanceMeasure;
    }            


}
