/*
 * Shared base for the application installer pages. It adds a hidden message label to the main
 * panel, fills the label and the three button captions with localized texts on every
 * UpdateControls call, and exposes the shared installer data. Two helpers keep a DataGridView's
 * row selection and the boolean "Selected" column of its bound DataRows in step, one in each
 * direction, so that a grid can behave like a group of radio buttons.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Controls;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.InstallerApplication.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormInstallerApplicationBase : FormInstallerBase
    {
        // Methods
        public FormInstallerApplicationBase()
        {
            this.InitializeComponent();
            Globals.SetAutoScaleParameters(this);
            // The caption is set once here, while the message and button texts are refreshed on
            // each UpdateControls call.
            this.lblTitleMessage.Text = DIX.Text.Forms.Caption;
            this.lblMessage.Visible = false;
            return;
        }

        protected void InitializeRadioButtonSelection(DataGridView dataGrid)
        {
            // Selects the first row whose bound DataRow has Selected set to true, then stops. Rows
            // not bound to a DataRowView are skipped. If no row qualifies, the grid's selection is
            // left as it was.
            for (int ixRow = 0; ixRow < dataGrid.RowCount; ixRow++)
            {
                DataGridViewRow gridRow = dataGrid.Rows[ixRow];
                DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                // The cast requires the "Selected" column to hold a bool. A DBNull value makes the
                // unboxing throw.
                if ((rowView != null) && (bool)rowView.Row["Selected"])
                {
                    gridRow.Selected = true;
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Controls.Label();
            this.panelMain.SuspendLayout();
            base.SuspendLayout();
            this.panelMain.Controls.Add(this.lblMessage);
            this.lblTitleMessage.UseMnemonic = false;
            Point location = new Point(0x13, 0x10);
            this.lblMessage.Location = location;
            this.lblMessage.Name = "lblMessage";
            Size size = new Size(0x1c9, 0xf6);
            this.lblMessage.Size = size;
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Message";
            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.lblMessage.UseMnemonic = false;
            this.lblMessage.Visible = false;
            base.AutoScaleMode = AutoScaleMode.None;
            base.Name = "FormInstallerApplicationBase";
            this.panelMain.ResumeLayout(false);
            base.ResumeLayout(false);
            return;
        }

        /// <summary>
        /// Copies the grid selection into the data: every bound row is written, true if highlighted
        /// and false otherwise. With MultiSelect off and the second of three rows highlighted, the
        /// rows receive false, true, false.
        /// </summary>
        protected void UpdateRadioButtonSelection(DataGridView dataGrid)
        {
            for (int ixRow = 0; ixRow < dataGrid.RowCount; ixRow++)
            {
                DataGridViewRow gridRow = dataGrid.Rows[ixRow];
                DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                if (rowView != null)
                {
                    DataRow dataRow = rowView.Row;
                    if (gridRow.Selected)
                    {
                        dataRow["Selected"] = true;
                    }
                    else
                    {
                        dataRow["Selected"] = false;
                    }
                }
            }
            return;
        }

        protected override void UpdateControls(UpdateControlArgs args)
        {
            base.UpdateControls(args);
            // Needs at least one entry in Forms.Messages. The label text is overwritten on every
            // update.
            this.lblMessage.Text = this.Forms.Messages[0].Text;
            this.btnCancel.Text = DIX.Text.Forms.ButtonCancel;
            this.btnNext.Text = DIX.Text.Forms.ButtonNext;
            this.btnPrevious.Text = DIX.Text.Forms.ButtonPrevious;
            return;
        }

        // Properties
        internal TordeRio.Dix.InstallerApplication.Data.InstallerData Data
        {
            get
            {
                // The as-cast returns null when the shared data is not an InstallerData.
                return (this.Forms.Data as TordeRio.Dix.InstallerApplication.Data.InstallerData);
            }
        }


        // Fields
        private IContainer components = null;
        /// <summary>
        /// Protected so that derived pages can switch the label's visibility themselves.
        /// </summary>
        protected Controls.Label lblMessage;
    }
}
