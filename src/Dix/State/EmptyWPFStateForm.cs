/*
 * A blank WPF UserControl that satisfies IDixWPFStateFormControl with no-op members, so the
 * container has something to host when no real WPF form is given; being a UserControl, it passes
 * the container's cast to UIElement.
 */
using System.Windows.Controls;

namespace TordeRio.Dix.State
{
    using TordeRio.Dix.Interfaces.State;

    /// <summary>
    /// Used to show an empty form when then state formcontainer shows
    /// </summary>
    internal class EmptyWPFStateForm : UserControl, IDixWPFStateFormControl
    {
        public EmptyWPFStateForm()
        {
        }

        #region Interface IDixWPFStateFormControl members

        void IDixWPFStateFormControl.HideControls()
        {
        }

        /// <summary>
        /// Returns false, since there is nothing to take focus.
        /// </summary>
        bool IDixWPFStateFormControl.SetControlFocus(bool ok)
        {
            return false;
        }

        UserControl IDixWPFStateFormControl.Control
        {
            get { return this; }
        }
        void IDixWPFStateFormControl.Apply(ApplyArgs args)
        {
        }

        void IDixWPFStateFormControl.UpdateControls(UpdateControlArgs args)
        {
        }

        void IDixWPFStateFormControl.UpdateText(UpdateTextArgs args)
        {
        }

        #endregion

        #region Dispose
        void IDixWPFStateFormControl.Dispose()
        {
        }
        #endregion

        #region Not in use
        /// <summary>
        /// Sets are discarded and reads return null, so no state logic context is attached.
        /// </summary>
        IDixStateLogicContext IDixWPFStateFormControl.StateLogicContext
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion
    }
}
