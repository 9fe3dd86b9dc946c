/*
 * A blank placeholder form that satisfies IDixStateFormControl: every apply, update, hide and
 * focus call does nothing, its Control is itself and it reports being loaded, so the container can
 * show it wherever no real form is given.
 */
using System.Windows.Forms;
using System.ComponentModel;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Container
{
  internal class EmptyStateForm : UserControl, IDixStateFormControl
  {
    /// <summary>
    /// Only stored and returned through StateLogicContext; nothing in this class reads it.
    /// </summary>
    IDixStateLogicContext StateContext;

    public EmptyStateForm()
    {
      InitializeComponent();
    }

    #region "Interface for IDixStateFormControl..."

    void IDixStateFormControl.Apply(ApplyArgs args)
    {
    }
    object IDixStateFormControl.Control { get { return this; } }
    string IDixStateFormControl.FormName { get { return this.Name; } }
    /// <summary>
    /// There is no error provider, so callers get null here.
    /// </summary>
    object IDixStateFormControl.ErrProvider { get { return null; } }
    void IDixStateFormControl.HideControls()
    {
    }
    void IDixStateFormControl.SetControlFocus(bool ok)
    {
    }
    void IDixStateFormControl.UpdateControls(UpdateControlArgs args)
    {
    }
    void IDixStateFormControl.UpdateText(UpdateTextArgs args)
    {
    }
    IDixStateLogicContext IDixStateFormControl.StateLogicContext { get { return StateContext; } set { StateContext = value; } }
    /// <summary>
    /// Reports loaded at once, since there is nothing to load.
    /// </summary>
    bool IDixStateFormControl.IsControlLoaded { get { return true; } }

    #endregion
    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private IContainer components = null;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      // components is created in InitializeComponent, so it is disposed along with the form.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    }
    #endregion
    #endregion
  }
}
