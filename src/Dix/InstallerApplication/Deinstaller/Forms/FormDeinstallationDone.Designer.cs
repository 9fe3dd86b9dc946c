namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
  partial class FormDeinstallationDone
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // FormDeinstallationDone
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Name = "FormSelectInstallationSource";
      this.ResumeLayout(false);
    }

    #endregion
  }
}
