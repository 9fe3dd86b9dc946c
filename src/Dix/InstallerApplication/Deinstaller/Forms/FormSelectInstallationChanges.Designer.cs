namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    partial class FormSelectInstallationChanges
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.btnTest = new System.Windows.Forms.Button();
            this.grpChangeInstallation = new System.Windows.Forms.GroupBox();
            this.rbDeinstallData = new System.Windows.Forms.RadioButton();
            this.rbDeinstallApplications = new System.Windows.Forms.RadioButton();
            this.rbChangeAutostart = new System.Windows.Forms.RadioButton();
            this.panelMain.SuspendLayout();
            this.grpChangeInstallation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(18, 261);
            this.lblMessage.Size = new System.Drawing.Size(457, 10);
            // 
            // btnCancel
            // 
            this.btnCancel.TabIndex = 0;
            // 
            // btnPrevious
            // 
            this.btnPrevious.TabIndex = 1;
            // 
            // btnNext
            // 
            this.btnNext.TabIndex = 2;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.btnTest);
            this.panelMain.Controls.Add(this.grpChangeInstallation);
            this.panelMain.TabIndex = 0;
            this.panelMain.Controls.SetChildIndex(this.grpChangeInstallation, 0);
            this.panelMain.Controls.SetChildIndex(this.btnTest, 0);
            this.panelMain.Controls.SetChildIndex(this.lblMessage, 0);
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(12, 346);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 23);
            this.btnTest.TabIndex = 0;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            // 
            // grpChangeInstallation
            // 
            this.grpChangeInstallation.Controls.Add(this.rbDeinstallData);
            this.grpChangeInstallation.Controls.Add(this.rbDeinstallApplications);
            this.grpChangeInstallation.Controls.Add(this.rbChangeAutostart);
            this.grpChangeInstallation.Location = new System.Drawing.Point(12, 6);
            this.grpChangeInstallation.Name = "grpChangeInstallation";
            this.grpChangeInstallation.Size = new System.Drawing.Size(474, 96);
            this.grpChangeInstallation.TabIndex = 1;
            this.grpChangeInstallation.TabStop = false;
            this.grpChangeInstallation.Text = "Installation ändern";
            // 
            // rbDeinstallData
            // 
            this.rbDeinstallData.AutoSize = true;
            this.rbDeinstallData.Location = new System.Drawing.Point(18, 66);
            this.rbDeinstallData.Name = "rbDeinstallData";
            this.rbDeinstallData.Size = new System.Drawing.Size(91, 17);
            this.rbDeinstallData.TabIndex = 2;
            this.rbDeinstallData.Tag = "2";
            this.rbDeinstallData.Text = "Deinstall Application data";
            this.rbDeinstallData.UseVisualStyleBackColor = true;
            this.rbDeinstallData.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbDeinstallApplications
            // 
            this.rbDeinstallApplications.AutoSize = true;
            this.rbDeinstallApplications.Location = new System.Drawing.Point(18, 43);
            this.rbDeinstallApplications.Name = "rbDeinstallApplications";
            this.rbDeinstallApplications.Size = new System.Drawing.Size(125, 17);
            this.rbDeinstallApplications.TabIndex = 1;
            this.rbDeinstallApplications.Tag = "1";
            this.rbDeinstallApplications.Text = "Deinstall Applications";
            this.rbDeinstallApplications.UseVisualStyleBackColor = true;
            this.rbDeinstallApplications.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbChangeAutostart
            // 
            this.rbChangeAutostart.AutoSize = true;
            this.rbChangeAutostart.Checked = true;
            this.rbChangeAutostart.Location = new System.Drawing.Point(18, 20);
            this.rbChangeAutostart.Name = "rbChangeAutostart";
            this.rbChangeAutostart.Size = new System.Drawing.Size(137, 17);
            this.rbChangeAutostart.TabIndex = 0;
            this.rbChangeAutostart.TabStop = true;
            this.rbChangeAutostart.Tag = "0";
            this.rbChangeAutostart.Text = "DSS Manager Autostart";
            this.rbChangeAutostart.UseVisualStyleBackColor = true;
            this.rbChangeAutostart.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // FormSelectInstallationChanges
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "FormSelectInstallationChanges";
            this.Load += new System.EventHandler(this.FormSelectApplications_Load);
            this.panelMain.ResumeLayout(false);
            this.grpChangeInstallation.ResumeLayout(false);
            this.grpChangeInstallation.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.GroupBox grpChangeInstallation;
        private System.Windows.Forms.RadioButton rbDeinstallApplications;
        private System.Windows.Forms.RadioButton rbChangeAutostart;
        private System.Windows.Forms.RadioButton rbDeinstallData;
    }
}
