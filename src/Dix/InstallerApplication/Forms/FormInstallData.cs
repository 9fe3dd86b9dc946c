/*
 * Installer page that shows the base class's message label. The constructor runs designer setup,
 * then the shared auto-scale settings, then makes lblMessage visible.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Forms
{
  [ComVisibleAttribute(false)]
  public class FormInstallData : FormInstallerApplicationBase
  {
    private IContainer components;

    public FormInstallData()
    {
      InitializeComponent();
      Globals.SetAutoScaleParameters( this );
      lblMessage.Visible = true;
    }

    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
        components.Dispose();
      base.Dispose( disposing );
    }

    /// <summary>
    /// Turning off UseMnemonic makes ampersands in the message show literally.
    /// </summary>
    private void InitializeComponent()
    {
      panelMain.SuspendLayout();
      SuspendLayout();
      lblMessage.UseMnemonic = false;
      AutoScaleMode = AutoScaleMode.None;
      Name = "FormInstallData";
      panelMain.ResumeLayout( false );
      ResumeLayout( false );
    }
  }
}
