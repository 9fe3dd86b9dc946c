using System;
using System.Drawing;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication.Container;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication
{
    /// <summary>
    /// The main window of TelveRix: hosts the state form container in which a wizard's state
    /// machine runs, and closes when the machine exits.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormMain : Form
    {
        private IDixStateFormContainer container;

        private FormMain()
        {
            Text = DIX.Text.Forms.Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(495, 381);

            // The container sizes each page to its parent, so it is put in a panel of the client size.
            DixStateLogicContext stateContext = new DixStateLogicContext(new StateFormContainerFactory(), true);
            container = stateContext.FormManager.FormContainer;
            container.DefaultFormSize = ClientSize;
            Control containerControl = (Control)container.Control;
            containerControl.Size = ClientSize;
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.Controls.Add(containerControl);
            Controls.Add(panel);
        }

        /// <summary>
        /// Runs the state machine made by createStateMachine (it gets the main window) in a new main
        /// window, shown unless visible is false, until the machine exits; returns exitCode() then.
        /// </summary>
        internal static int RunStateMachine(Func<Form, DixStateMachine> createStateMachine, bool visible, Func<int> exitCode)
        {
            using (FormMain form = new FormMain())
            {
                ApplicationContext context = new ApplicationContext();
                if (visible)
                {
                    context.MainForm = form;
                }
                form.container.OnStatemachineExit += delegate
                {
                    form.Close();
                    if (context.MainForm == null)
                    {
                        context.ExitThread();
                    }
                };
                form.container.StartStatemachine(createStateMachine(form));
                System.Windows.Forms.Application.Run(context);
                return exitCode();
            }
        }
    }
}
