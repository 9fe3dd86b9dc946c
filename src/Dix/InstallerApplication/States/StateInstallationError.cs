/*
 * The single destination of every chained state once the status is no longer Ok. Interactive runs
 * show the message together with the status code, and silent runs end at once. This state never
 * leads to another state.
 */
using System;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// Error page: the error message and the code the installation ends with; silent runs end at
    /// once. Next or Esc ends the installation.
    /// </summary>
    class StateInstallationError : InstallerState
    {
        public StateInstallationError(InstallerData data) : base(data)
        {
            ActiveForm = typeof(FormInstallationError);
        }

        public override DixState Enter()
        {
            if (!data.UserInteractive)
            {
                return null;
            }
            // An empty ErrorMessage falls back to the generic installation error text.
            string message = data.ErrorMessage.Length > 0 ? data.ErrorMessage : DIX.Text.Installer.ApplicationInstallationError;
            Forms.Clear();
            Forms.Data = data;
            Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
            Forms.SoftKeys.Next.Enabled = true;
            Forms.SoftKeys.Prev.Enabled = false;
            Forms.SoftKeys.Esc.Enabled = true;
            Forms.Caption.Text = DIX.Text.States.ErrorCaption;
            // The status is printed as eight hex digits followed by its enum name. A status of -1,
            // for example, prints as 0xFFFFFFFF, followed by the number itself when no enum member
            // matches.
            Forms.Messages[0].Text = String.Format("{0}\n\n0x{1:X8} {2}", message, data.InstallationStatus, (TelveRixApplicationErrorCodes)(uint)data.InstallationStatus);
            return base.Enter();
        }

        public override DixState UpdateState(UpdateStateArgs args)
        {
            // Prev is disabled, so both active keys end the installation with the status already
            // recorded.
            if (Command.Value == "Next" || Command.Value == "Esc")
            {
                return null;
            }
            return this;
        }
    }
}
