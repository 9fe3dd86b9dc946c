/*
 * Installs the selected applications without blocking the page. Enter lets the special installer
 * adjust the data, goes straight on when nothing is selected, and otherwise disables every soft
 * key and starts a BackgroundWorker that runs DixInstaller.Install. When the worker finishes it
 * issues Next. UpdateState shows the name of the application currently being installed and, on
 * Next, moves to the error page or the next state depending on the status.
 */
using System;
using System.ComponentModel;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// Calls the special installer's BeforeBeginInstall, then installs the selected applications on a
    /// background worker while the page shows which one is running; an error goes to the error page.
    /// </summary>
    class StateInstallApplications : InstallerState
    {
        private DixInstaller installer;

        public StateInstallApplications(InstallerData data) : base(data)
        {
            ActiveForm = typeof(FormInstallApplications);
            // One DixInstaller per state object. UpdateState reads its
            // CurrentApplicationDisplayName while the worker is running.
            installer = new DixInstaller();
        }

        public override DixState Enter()
        {
            // This is called before the selection check, so it runs even when nothing ends up
            // being installed.
            Globals.SpecialInstaller.BeforeBeginInstall(data);
            if (!data.Applications.AreThereAnyApplicationsToInstall())
            {
                return StateNext;
            }
            Forms.Clear();
            Forms.Data = data;
            Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
            // All three keys stay disabled, so the user cannot leave or abort during installation.
            // Only the worker's Next ends this page.
            Forms.SoftKeys.Next.Enabled = false;
            Forms.SoftKeys.Prev.Enabled = false;
            Forms.SoftKeys.Esc.Enabled = false;
            Forms.Caption.Text = DIX.Text.States.InstallingDixApplications;
            var installerThread = new BackgroundWorker();
            installerThread.DoWork += new DoWorkEventHandler(installerThread_DoWork);
            installerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(installerThread_RunWorkerCompleted);
            installerThread.RunWorkerAsync();
            return base.Enter();
        }

        void installerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DoWork catches every exception, so this runs after failures too and the page always
            // moves on.
            Command.Execute("Next");
        }

        void installerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                installer.Install(data);
            }
            catch (Exception ex)
            {
                DixTrace.WriteException(ex, "StateInstallApplications");
                // The exception becomes ERR_EXCEPTION in the status, which is what UpdateState
                // checks through HasError.
                data.ReportError(TelveRixApplicationErrorCodes.ERR_EXCEPTION);
            }
        }

        public override DixState UpdateState(UpdateStateArgs args)
        {
            // The text is refreshed on every update, so it follows the installer from one
            // application to the next.
            Forms.Messages[0].Text = DIX.Text.States.InstallationOfApplicationInProgress + " " + installer.CurrentApplicationDisplayName;
            if (Command.Value == "Next")
            {
                // The status is checked only once the worker has signalled Next.
                return HasError ? StateInstallationError : StateNext;
            }
            return this;
        }
    }
}
