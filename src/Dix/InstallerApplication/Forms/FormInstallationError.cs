/*
 * Installer error page with the same start-up sequence as the other pages, except that designer
 * setup docks the message label over the whole main panel in a larger font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using TordeRio.Dix.Tools;
using TordeRio.Dix.InstallerApplication.Languages;

namespace TordeRio.Dix.InstallerApplication.Forms
{
  [ComVisibleAttribute(false)]
  public class FormInstallationError : FormInstallerApplicationBase
  {
    private IContainer components;

    public FormInstallationError()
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
    /// A padding of 15 inside the 495x284 fill leaves a 465x254 text area.
    /// </summary>
    private void InitializeComponent()
    {
      panelMain.SuspendLayout();
      SuspendLayout();
      lblMessage.Dock = DockStyle.Fill;
      lblMessage.Font = new Font( "Microsoft Sans Serif", 12F );
      lblMessage.Location = new Point( 0, 0 );
      lblMessage.Padding = new Padding( 15 );
      lblMessage.Size = new Size( 495, 284 );
      AutoScaleMode = AutoScaleMode.None;
      Name = "FormInstallationError";
      panelMain.ResumeLayout( false );
      ResumeLayout( false );
    }
  }
}
