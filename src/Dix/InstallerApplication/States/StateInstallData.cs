/*
 * Same worker pattern as StateInstallApplications, but for the special installer's data. The state
 * passes itself to InstallSpecialData as the ISpecialDataInstallation feedback. Each UpdateStatus
 * call from the installer replaces the status field, and UpdateState copies that field onto the
 * page until the worker's Next arrives. The next step is then the error page or the next state,
 * depending on the status.
 */
using System;
using System.ComponentModel;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// Runs the special installer's InstallSpecialData on a background worker when it has data to
    /// install; its progress texts show on the page, a result other than 0 goes to the error page.
    /// </summary>
    class StateInstallData : InstallerState, ISpecialDataInstallation
    {
        /// <summary>
        /// Holds only the latest progress message. The worker writes it through UpdateStatus and
        /// UpdateState reads it.
        /// </summary>
        private string status = "";

        public StateInstallData(InstallerData data) : base(data)
        {
            ActiveForm = typeof(FormInstallData);
        }

        public override DixState Enter()
        {
            // With nothing to install, the page is never shown and no worker is started.
            if (!Globals.SpecialInstaller.IsThereAnySpecialDataToInstall())
            {
                return StateNext;
            }
            Forms.Clear();
            Forms.Data = data;
            Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
            Forms.SoftKeys.Next.Enabled = false;
            Forms.SoftKeys.Prev.Enabled = false;
            Forms.SoftKeys.Esc.Enabled = false;
            Forms.Caption.Text = DIX.Text.States.InstallingDataCaption;
            // This shows until the special installer sends its first UpdateStatus.
            status = DIX.Text.States.InstallationOfApplicationDataInProgress;
            var installerThread = new BackgroundWorker();
            installerThread.DoWork += new DoWorkEventHandler(installerThread_DoWork);
            installerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(installerThread_RunWorkerCompleted);
            // Every key is disabled above, so this worker's completion is the only thing that
            // moves the page on.
            installerThread.RunWorkerAsync();
            return base.Enter();
        }

        void installerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Command.Execute("Next");
        }

        void installerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int result = Globals.SpecialInstaller.InstallSpecialData(this);
                // Any nonzero result is passed to ReportError as the error code, which makes
                // HasError true.
                if (result != 0)
                {
                    data.ReportError(result);
                }
            }
            catch (Exception ex)
            {
                DixTrace.WriteException(ex, "StateInstallData");
                // An exception becomes ERR_EXCEPTION, so the page still reaches Next and then the
                // error page.
                data.ReportError(TelveRixApplicationErrorCodes.ERR_EXCEPTION);
            }
        }

        void ISpecialDataInstallation.UpdateStatus(string msg)
        {
            // This is called from the worker thread. It only stores the text, and the page picks
            // it up on its next update.
            status = msg;
        }

        public override DixState UpdateState(UpdateStateArgs args)
        {
            Forms.Messages[0].Text = status;
            if (Command.Value == "Next")
            {
                return HasError ? StateInstallationError : StateNext;
            }
            return this;
        }
    }
}
