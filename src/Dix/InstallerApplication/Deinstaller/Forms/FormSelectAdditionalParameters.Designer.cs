namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    partial class FormSelectAdditionalParameters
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
            this.gbAutostart = new System.Windows.Forms.GroupBox();
            this.chkAutostart = new System.Windows.Forms.CheckBox();
            this.panelMain.SuspendLayout();
            this.gbAutostart.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(19, 250);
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
            this.panelMain.Controls.Add(this.gbAutostart);
            this.panelMain.TabIndex = 0;
            this.panelMain.Controls.SetChildIndex(this.gbAutostart, 0);
            this.panelMain.Controls.SetChildIndex(this.lblMessage, 0);
            // 
            // gbAutostart
            // 
            this.gbAutostart.Controls.Add(this.chkAutostart);
            this.gbAutostart.Location = new System.Drawing.Point(17, 18);
            this.gbAutostart.Name = "gbAutostart";
            this.gbAutostart.Size = new System.Drawing.Size(461, 47);
            this.gbAutostart.TabIndex = 0;
            this.gbAutostart.TabStop = false;
            this.gbAutostart.Text = "Autostart";
            // 
            // chkAutostart
            // 
            this.chkAutostart.AutoSize = true;
            this.chkAutostart.Location = new System.Drawing.Point(15, 19);
            this.chkAutostart.Name = "chkAutostart";
            this.chkAutostart.Size = new System.Drawing.Size(272, 17);
            this.chkAutostart.TabIndex = 0;
            this.chkAutostart.Text = "DSS Manager bei Windows Start automatisch starten";
            this.chkAutostart.UseVisualStyleBackColor = true;
            this.chkAutostart.CheckedChanged += new System.EventHandler(this.chkAutostart_CheckedChanged);
            // 
            // FormSelectAdditionalParameters
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "FormSelectAdditionalParameters";
            this.Load += new System.EventHandler(this.FormSelectAdditionalParameters_Load);
            this.panelMain.ResumeLayout(false);
            this.gbAutostart.ResumeLayout(false);
            this.gbAutostart.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbAutostart;
        private System.Windows.Forms.CheckBox chkAutostart;
    }
}
