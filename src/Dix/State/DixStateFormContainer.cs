/*
 * Hosts one state form at a time inside a WinForms UserControl: either a WinForms form added
 * straight to Controls, or a WPF form placed in a white DockPanel inside a single ElementHost that
 * is created once and reused. Each ShowControl call first tears down what was shown before, then
 * sizes, docks and adds the new form, substituting an empty form for null when
 * EmptyStateFormEnabled is set. The explicit interface members pass state machine start, close and
 * progress calls on to the shared DixStateLogicContext, and StatemachineExit raises
 * OnStatemachineExit to notify the owner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace TordeRio.Dix.State
{
    using DIX = TordeRio.Dix.DIX;
    using TordeRio.Dix.Interfaces.State;
    using TordeRio.Dix.Interfaces.Progress;
    using TordeRio.Dix.Tools;

    [System.ComponentModel.ToolboxItem(false)]
    internal class DixStateFormContainer : UserControl, IDixStateFormContainer, IDixProgressDisplay
    {
        /// <summary>
        /// Size given to a WinForms form when the parent has no positive size; it is changed
        /// through IDixStateFormContainer.DefaultFormSize.
        /// </summary>
        private Size defaultFormSize = new Size(800, 600);
        public event EventHandler<StatemachineExitEventArgs> OnStatemachineExit;
        public string ContainerName = "";
        public bool EmptyStateFormEnabled = true;

        private DixStateLogicContext stateContext;
        private IDixStateFormControl CurrentControl;
        private IDixWPFStateFormControl WPFCurrentControl;
        private ElementHost WPFFormsContainer;
        private IDixProgress progress;

        public DixStateFormContainer(DixStateLogicContext stateContext, bool emptyStateFormEnabled)
        {
            this.EmptyStateFormEnabled = emptyStateFormEnabled;
            InitializeComponent();
            this.stateContext = stateContext;

            // Both fields must be set before this block, since ShowControl reads
            // EmptyStateFormEnabled and stateContext.FormShowDelayTime. On WPF applications the
            // empty form is the WPF one; any exception falls back to the WinForms empty form.
            try
            {
                if (this.EmptyStateFormEnabled)
                {
                    if (DIX.Application != null && DIX.Application.IsWPFApplication())
                        ShowControl(new EmptyWPFStateForm());
                    else
                        ShowControl(new EmptyStateForm());
                }
            }
            catch
            {
                ShowControl(new EmptyStateForm());
            }
        }

        /// <summary>
        /// Only the WinForms form is focused; a WPF form shown through the other overload is not
        /// touched here.
        /// </summary>
        public void SetFocusAtCurrentControl()
        {
            if (CurrentControl != null)
            {
                CurrentControl.Control.Focus();
                CurrentControl.SetControlFocus(true);
            }
        }

        public void ShowControl(IDixStateFormControl ctrl)
        {
            // This reads the outgoing form before DisposeLastControls disposes it: if that form
            // had a background image, the incoming form zooms its own.
            if (CurrentControl != null && CurrentControl.Control != null && CurrentControl.Control.BackgroundImage != null && ctrl != null && ctrl.Control != null)
                ctrl.Control.BackgroundImageLayout = ImageLayout.Zoom;
            this.SuspendLayout();
            // true clears and hides the ElementHost, so a WPF form shown earlier disappears.
            DisposeLastControls(true);
            CurrentControl = ctrl;
            if (CurrentControl == null && EmptyStateFormEnabled)
            {
                CurrentControl = new EmptyStateForm();
            }
            if (CurrentControl != null)
            {
                // With a show delay the form starts with its controls hidden.
                if (stateContext.FormShowDelayTime > 0)
                    CurrentControl.HideControls();
                // Only the exact EmptyStateForm type inherits the container's background image;
                // subclasses do not.
                if (CurrentControl.GetType() == typeof(EmptyStateForm))
                    CurrentControl.Control.BackgroundImage = this.BackgroundImage;
                CurrentControl.Control.SuspendLayout();
                // A parent of 1024x768 sizes the form to 1024x768; a parent of width 0 falls back
                // to defaultFormSize, which is 800x600 unless changed.
                if (this.Parent != null && this.Parent.Width > 0 && this.Parent.Height > 0)
                    CurrentControl.Control.Size = this.Parent.Size;
                else
                    CurrentControl.Control.Size = defaultFormSize;
                CurrentControl.Control.TabIndex = 0;
                if (DIX.Config.LogDixStateForm)
                    Trace.WriteLine(string.Format("StateFormContainer: Adding new form to Controls Collection: {0}", CurrentControl.Control.ToString()), "State");
                this.Controls.Add(CurrentControl.Control);
                CurrentControl.Control.Focus();
                // WinForms forms dock the container left, while WPF forms dock it to fill.
                this.Dock = DockStyle.Left;
                CurrentControl.Control.ResumeLayout();
            }
            this.ResumeLayout();
        }

        public void ShowControl(IDixWPFStateFormControl ctrl)
        {
            this.SuspendLayout();
            // false keeps the ElementHost visible; it is emptied and reused below rather than
            // disposed.
            DisposeLastControls(false);
            // CurrentControl is cleared so focus, resize and background image calls no longer
            // reach a disposed WinForms form.
            CurrentControl = null;
            if (WPFCurrentControl != null)
            {
                // The previous WPF form is disposed through its interface method before being
                // replaced.
                WPFCurrentControl.Dispose();
                WPFCurrentControl = null;
            }
            WPFCurrentControl = ctrl;
            if (WPFCurrentControl == null && EmptyStateFormEnabled)
            {
                WPFCurrentControl = new EmptyWPFStateForm();
            }
            if (WPFCurrentControl != null)
            {
                if (stateContext.FormShowDelayTime > 0)
                    WPFCurrentControl.HideControls();
                if (DIX.Config.LogDixStateForm)
                    Trace.WriteLine(string.Format("StateFormContainer: Adding new form to Controls Collection: {0}", WPFCurrentControl.Control.ToString()), "State");
                // The host and its DockPanel are built for the first WPF form only and kept
                // afterwards.
                if (WPFFormsContainer == null)
                {
                    WPFFormsContainer = new ElementHost();
                    WPFFormsContainer.BackColor = SystemColors.GradientInactiveCaption;
                    WPFFormsContainer.Dock = DockStyle.Fill;
                    System.Windows.Controls.DockPanel d = new System.Windows.Controls.DockPanel();

                    d.Background = System.Windows.Media.Brushes.White;
                    WPFFormsContainer.Child = d;
                }
                WPFFormsContainer.Visible = true;
                ((System.Windows.Controls.DockPanel)WPFFormsContainer.Child).Children.Add((System.Windows.UIElement)WPFCurrentControl);
                WPFCurrentControl.Control.TabIndex = 0;
                // Guards against adding the reused host to Controls twice.
                if (!this.Controls.Contains(WPFFormsContainer))
                {
                    this.Controls.Add(WPFFormsContainer);
                }
                this.Dock = DockStyle.Fill;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Disposes every child except the ElementHost, whose DockPanel is emptied instead;
        /// HideWPFFormsContainer decides whether the host stays visible.
        /// </summary>
        private void DisposeLastControls(bool HideWPFFormsContainer)
        {
            if (this.Controls != null)
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] != WPFFormsContainer)
                        this.Controls[i].Dispose();
                    else
                    {
                        if (WPFFormsContainer != null)
                        {
                            ((System.Windows.Controls.DockPanel)WPFFormsContainer.Child).Children.Clear();
                            WPFFormsContainer.Visible = !HideWPFFormsContainer;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The WinForms form is preferred; the WPF form is captured only when no WinForms form is
        /// current, which holds after a WPF ShowControl. Returns null when neither exists.
        /// </summary>
        public System.Drawing.Image GetImageFromCurrentForm()
        {
            if (CurrentControl != null &&  CurrentControl.Control != null)
            {
                return DixTools.CaptureUserControlToImage(CurrentControl.Control);
            }
            if (WPFCurrentControl != null && WPFCurrentControl.Control != null)
            {
                return DixTools.CaptureUserControlToImage(WPFCurrentControl.Control);
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DixStateFormContainer
            // 
            this.Name = "DixStateFormContainer";
            this.Size = new System.Drawing.Size(800, 600);
            this.SizeChanged += new System.EventHandler(DixStateFormContainer_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Only a WinForms form follows the container's size; a WPF form resizes with the
        /// ElementHost, which is docked to fill.
        /// </summary>
        void DixStateFormContainer_SizeChanged(object sender, System.EventArgs e)
        {
            if (this.CurrentControl == null)
                return;

            Point p = new Point();

            if (Size.Height > 600)
            {
                p.Y = (Size.Height - 600) / 2;
            }

            if (Size.Width > 800)
            {
                p.X = (Size.Width - 800) / 2;
            }

            this.CurrentControl.Control.Size = Size;
            if (DIX.Config.LogDixStateForm)
                Trace.WriteLine(string.Format("StateFormContainer: Size changed to W={0}, H={1}", Size.Width, Size.Height), "State");
        }

        /// <summary>
        /// base is not called, so the container paints no background of its own; the override only
        /// logs.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (DIX.Config.LogDixStateForm && this.Controls.Count > 0)
            {
                // Controls[0] is read only when a child exists.
                Trace.WriteLine(string.Format("OnPaintBackground, Child Control: {0}", this.Controls[0].ToString()), "State");
                Trace.WriteLine(string.Format("OnPaintBackground, Child Control Visible: {0}", this.Controls[0].Visible), "State");
            }
        }

        /// <summary>
        /// Left empty so the base handling of a parent back colour change does not run.
        /// </summary>
        protected override void OnParentBackColorChanged(EventArgs e)
        {
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (DIX.Config.LogDixStateForm)
                Trace.WriteLine(string.Format("StateFormContainer: GotFocus"), "State");
            base.OnGotFocus(e);
        }

        #region Interface IDixStateFormContainer
        Control IDixStateFormContainer.Control
        {
            get { return this; }
        }

        void IDixStateFormContainer.StartStatemachine(IDixStateMachine sm)
        {
            stateContext.Start(sm);
        }

        /// <summary>
        /// Calls through the interface close via the state context, while the public Close below
        /// does nothing, so which one runs depends on the reference type used.
        /// </summary>
        void IDixStateFormContainer.Close()
        {
            stateContext.CloseStateFormContainer(this);
        }

        public void Close()
        {
        }

        public void StatemachineExit(DixStateResult result)
        {
            if (OnStatemachineExit != null)
            {
                OnStatemachineExit(this, new StatemachineExitEventArgs(result));
            }
        }

        Size IDixStateFormContainer.DefaultFormSize
        {
            get { return defaultFormSize; }
            set
            {
                defaultFormSize = value;
            }
        }

        /// <summary>
        /// Setting the image also pushes it to the current WinForms form, so an already shown form
        /// picks it up.
        /// </summary>
        System.Drawing.Image IDixStateFormContainer.BackgroundImage
        {
            set
            {
                this.BackgroundImage = value;
                if (CurrentControl != null)
                    CurrentControl.Control.BackgroundImage = value;
            }
        }
        #endregion

        #region Interface IDixProgressDisplay

        void IDixProgressDisplay.End()
        {
        }

        IDixProgress IDixProgressDisplay.Progress
        {
            get
            {
                return this.progress;
            }
            set
            {
                this.progress = value;
            }
        }

        /// <summary>
        /// Forwards to the progress of the state context's forms, not to the stored progress field.
        /// </summary>
        void IDixProgressDisplay.SetProgress(int percent, string msg)
        {
            stateContext.Forms.Progress.SetProgress(percent, msg);
        }

        /// <summary>
        /// Shows no dialog: it only notifies the stored progress, if any, that the display is
        /// visible, and returns OK at once.
        /// </summary>
        DialogResult IDixProgressDisplay.ShowDialog()
        {
            if (progress != null)
            {
                progress.DisplayIsVisible();
            }
            return DialogResult.OK;
        }
        #endregion
    }
}
