/*
 * Hosts one state-machine form at a time inside a WinForms UserControl and also serves as the
 * progress display. ShowControl replaces the previous child, falls back to an EmptyStateForm when
 * allowed, sizes the new form and adds it, and SizeChanged keeps the form at the container's size.
 * The state machine reaches the container through the explicit IDixStateFormContainer members,
 * while progress calls go to the state logic context given to the constructor.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.Dix.InstallerApplication.Controls;

namespace TordeRio.Dix.InstallerApplication.Container
{
  [ToolboxItem(false)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class DixStateFormContainer : System.Windows.Forms.UserControl, IDixStateFormContainer, IDixProgressDisplay
  {
    public event EventHandler<StatemachineExitEventArgs> OnStatemachineExit;
    /// <summary>
    /// Used by ShowControl when the parent is missing or has no positive width or height; also read
    /// and written through DefaultFormSize.
    /// </summary>
    Size defaultFormSize = new Size(800, 600);

    public bool EmptyStateFormEnabled = true;
    private bool LogDixStateForm;

    /// <summary>
    /// Null until a form is shown, and stays null after ShowControl(null) while
    /// EmptyStateFormEnabled is false; SetFocusAtCurrentControl and the SizeChanged handler check
    /// this first.
    /// </summary>
    private IDixStateFormControl CurrentControl;
    private IDixStateLogicContext stateContext;
    private UserControl CurrentGuiControl { get { return (UserControl)CurrentControl.Control; } }
    public string ContainerName { get; set; }

    public DixStateFormContainer(IDixStateLogicContext stateContext, bool emptyStateFormEnabled)
    {
      ContainerName = "";
      EmptyStateFormEnabled = emptyStateFormEnabled;
      // InitializeComponent runs before any form is shown, and stateContext is set before
      // ShowControl because ShowControl reads FormShowDelayTime from it.
      InitializeComponent();
      this.stateContext = stateContext;
      try
      {
        if (EmptyStateFormEnabled)
        {
          ShowControl(new EmptyStateForm());
        }
      }
      catch
      {
        this.ShowControl(new EmptyStateForm());
      }
    }
    public void SetFocusAtCurrentControl()
    {
      if (CurrentControl != null && CurrentControl.Control != null)
      {
        CurrentGuiControl.Focus();
        this.CurrentControl.SetControlFocus(true);
      }
    }
    public void ShowControl(IDixStateFormControl ctrl)
    {
      // This test runs before CurrentControl is replaced, so it looks at the outgoing form: if
      // that one had a background image, the incoming form's image is set to zoom.
      if ((CurrentControl != null) && (CurrentControl.Control != null) && (CurrentGuiControl.BackgroundImage != null) && (ctrl != null) && (ctrl.Control != null))
      {
        ((UserControl)ctrl.Control).BackgroundImageLayout = ImageLayout.Zoom;
      }
      this.SuspendLayout();
      DisposeLastControls(true);
      this.CurrentControl = ctrl;
      if ((this.CurrentControl == null) && (this.EmptyStateFormEnabled == true))
      {
        this.CurrentControl = new EmptyStateForm();
      }
      if (this.CurrentControl != null)
      {
        if(stateContext.FormShowDelayTime > 0) CurrentControl.HideControls();

        // Only an exact EmptyStateForm, not a subclass, takes over the container's background
        // image.
        if (CurrentControl.GetType() == typeof(EmptyStateForm)) CurrentGuiControl.BackgroundImage = this.BackgroundImage;

        CurrentGuiControl.SuspendLayout();
        // Example: a parent of 1024x768 gives the form that size; a parent with zero height gives
        // it defaultFormSize, 800x600 unless changed.
        if ((this.Parent != null) && (this.Parent.Width > 0) && (this.Parent.Height > 0))
        {
          CurrentGuiControl.Size = this.Parent.Size;
        }
        else
        {
          CurrentGuiControl.Size = this.defaultFormSize;
        }
        CurrentGuiControl.TabIndex = 0;
        Controls.Add(CurrentGuiControl);
        CurrentGuiControl.Focus();
        Dock = DockStyle.Left;
        CurrentGuiControl.ResumeLayout();
      }
      this.ResumeLayout();
    }
    private void DisposeLastControls(bool HideWPFFormsContainer)
    {
      if (this.Controls != null)
      {
        for(int Index = 0; Index < Controls.Count; Index++)
        {
          this.Controls[Index].Dispose();
        }
      }
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generierter Code

    private System.ComponentModel.Container components;

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung -
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // DixStateFormContainer
      // 
      this.Name = "DixStateFormContainer";
      this.Size = new System.Drawing.Size(800, 600);
      this.SizeChanged += new System.EventHandler(this.DixStateFormContainer_SizeChanged);
      this.ResumeLayout(false);

    }
    #endregion

    private void DixStateFormContainer_SizeChanged(object sender, EventArgs e)
    {
      // With no form shown there is nothing to resize, and CurrentGuiControl would fail on a null
      // CurrentControl.
      if (CurrentControl == null)
      {
        return;
      }

      Point containerOffset = new Point(0, 0);

      if(Size.Height > 600)
      {
        containerOffset.Y = (Size.Height - 600) / 2;
      }

      if (Size.Width > 800)
      {
        containerOffset.X = (Size.Width - 800) / 2;
      }

      CurrentGuiControl.Size = this.Size;

      if (LogDixStateForm)
      {
        Trace.WriteLine(string.Format("StateFormContainer: Size changed to W={0}, H={1}", Size.Width, Size.Height), "State");
      }
    }
    /// <summary>
    /// Base is not called, so the container paints no background of its own; with logging on, the
    /// first child's name and visibility are traced.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      if (LogDixStateForm)
      {
        Trace.WriteLine(string.Format("OnPaintBackground, Child Control: {0}",this.Controls[0].ToString()), "State");
        Trace.WriteLine(string.Format("OnPaintBackground, Child Control Visible: {0}", this.Controls[0].Visible), "State");
      }
    }

    /// <summary>
    /// Left empty without calling base, so a change of the parent's back color is not passed on by
    /// this control.
    /// </summary>
    protected override void OnParentBackColorChanged(EventArgs e)
    {
    }
    protected override void OnGotFocus(EventArgs e)
    {
      if (LogDixStateForm)
      {
        Trace.WriteLine(string.Format("StateFormContainer: GotFocus"), "State");
      }
      base.OnGotFocus(e);
    }

    public void Close()
    {
    }
    /// <summary>
    /// Raises OnStatemachineExit with the result wrapped in StatemachineExitEventArgs; without
    /// subscribers nothing happens.
    /// </summary>
    public void StatemachineExit(DixStateResult result)
    {
      if (OnStatemachineExit != null)
      {
        OnStatemachineExit(this, new StatemachineExitEventArgs(result));
      }
    }

    #region "Output for control logging..."
    private int IndentLevel;
    public void LogControlNames(IDixStateFormControl activeFormControl)
    {
      IndentLevel = 0;
      if (activeFormControl == null)
      {
        return;
      }
      // The logged name is that of the form object itself, cast to Control, while the walk follows
      // its Control property.
      this.LoopControls(((Control)activeFormControl).Name, (Control)activeFormControl.Control);
    }
    /// <summary>
    /// Example: a child named okButton with text Next at depth 1 is traced as four spaces,
    /// okButton, then = "Next".
    /// </summary>
    private void LoopControls(string ctrlName, Control Ctrl)
    {
      string Indentation = "";
      for (int Index = 0; Index < IndentLevel; Index++)
      {
        Indentation += "    ";
      }
      string QuotedText = "";
      if (Ctrl.Text != null && Ctrl.Text.Length > 0)
      {
        QuotedText = " = \"" + Ctrl.Text + "\"";
      }
      Trace.WriteLine(Indentation + ctrlName + QuotedText, "State");
      if (Ctrl.HasChildren)
      {
        IndentLevel++;
        foreach (Control child in Ctrl.Controls)
        {
          LoopControls(child.Name, child);
        }
        IndentLevel--;
      }
    }
    #endregion
    #region "Interface for DixStateMachine..."
    object IDixStateFormContainer.Control { get { return this; } }
    void IDixStateFormContainer.StartStatemachine(IDixStateMachine sm)
    {
      stateContext.StartStatemachine(sm);
    }
    void IDixStateFormContainer.Close()
    {
      this.Close();
    }
    Size IDixStateFormContainer.DefaultFormSize { get => defaultFormSize; set => defaultFormSize = value; }

    /// <summary>
    /// Also set on the shown form, because ShowControl copies the container's image only onto an
    /// EmptyStateForm.
    /// </summary>
    Image IDixStateFormContainer.BackgroundImage { set { 
        this.BackgroundImage = value;
        ((Control)CurrentControl.Control).BackgroundImage = value;   // to avoid missed background image
      } }

    IDixStateFormControl IDixStateFormContainer.CreateFormControlInstance(Type formType)
    {
      // Needs a public parameterless constructor, and the created object must implement
      // IDixStateFormControl or the cast throws.
      return (IDixStateFormControl)Activator.CreateInstance(formType);
    }

    Type IDixStateFormContainer.GetEmptyStateFormType()
    {
      return typeof(EmptyStateForm);
    }
    void IDixStateFormContainer.LogControlNames(IDixStateFormControl activeFormControl)
    {
      this.LogControlNames(activeFormControl);
    }

    Image IDixStateFormContainer.GetImageFromCurrentForm()
    {
      return null;
    }

    #endregion
    #region "Interface for DixProgress..."
    private IDixProgress progress;

    void IDixProgressDisplay.End()
    {
    }
    IDixProgress IDixProgressDisplay.Progress
    {
      get { return this.progress; }
      set { this.progress = value; }
    }
    void IDixProgressDisplay.SetProgress(int percent, string msg)
    {
      this.stateContext.SetProgress(percent, msg);
    }
    /// <summary>
    /// Returns OK at once instead of blocking; it only tells the progress object that the display
    /// is visible.
    /// </summary>
    DialogResult IDixProgressDisplay.ShowDialog()
    {
      if (progress != null) { progress.DisplayIsVisible(); }
      return DialogResult.OK;
    }
    #endregion
  }
}
