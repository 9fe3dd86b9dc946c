using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.TestProcedure;

namespace TordeRio.Dix.Interfaces.State
{

    /// <summary>
    /// Arguments used for update a DixState.
    /// </summary>
    [ComVisible(false)]
    public class UpdateStateArgs
    {

        //------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateStateArgs()
        {
            // The fields are false by default anyway; this only makes the start value explicit.
            this.UpdateTextNeeded = false;
        }

        public bool SettingsChanged;
        public bool UpdateTextNeeded;
        public bool UpdateNumOutNeeded;
        /// <summary>
        /// A fixed update period per instance; it is readonly, so callers cannot tune it on the
        /// arguments.
        /// </summary>
        public readonly int MilliSecondsPerUpdate = 50;
    }
    //=====================================================================================

    /// <summary>
    /// Arguments used for ExitHandler to notify exit of statemachine.
    /// </summary>
    [ComVisible(false)]
    public class StatemachineExitEventArgs : EventArgs
    {
        private DixStateResult result;

        /// <summary>
        /// The setter lets an exit handler replace the result seen by handlers that run after it.
        /// </summary>
        public DixStateResult Result
        {
            get { return result; }
            set { result = value; }
        }

        public StatemachineExitEventArgs(DixStateResult result)
        {
            this.result = result;
        }
    }

    //=====================================================================================

    /// <summary>
    /// Arguments used for update a control.
    /// </summary>
    [ComVisible(false)]
    public class UpdateControlArgs
    {
        //------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateControlArgs()
        {
        }

        public bool UpdateNumOutNeeded;
        public bool SettingsChanged;
        public bool UpdateTextNeeded;
        /// <summary>
        /// Kept the same as UpdateStateArgs so controls and states share one update period.
        /// </summary>
        public readonly int MilliSecondsPerUpdate = 50;
    }


    //=====================================================================================

    /// <summary>
    /// The arguments which are forwarded on the Apply call.
    /// </summary>
    [ComVisible(false)]
    public class ApplyArgs
    {
        /// <summary>
        /// The escape flag indicates that the escape key was pressed by the user.
        /// </summary>
        public bool Escape;

        /// <summary>
        /// The cancel flag indicates that the cancel button was pressed by the user.
        /// </summary>
        public bool Cancel;

        /// <summary>
        /// The enter flag indicates that the enter key was pressed by the user.
        /// </summary>
        public bool Enter;

        /// <summary>
        /// It contains the named command which shall be executed in the current state by the statemachine.
        /// If the Command string is unknown the statemachine will not do any transition, but call the Update method
        /// of the current state.
        /// </summary>
        public string Command;
    }

    //=====================================================================================

    /// <summary>
    /// Arguments used for update a text.
    /// </summary>
    [ComVisible(false)]
    public class UpdateTextArgs
    {
        //------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateTextArgs()
        {
        }
    }
}
