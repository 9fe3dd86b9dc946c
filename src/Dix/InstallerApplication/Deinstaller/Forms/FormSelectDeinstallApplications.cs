/*
 * Dialog that lists deinstallable applications in a grid bound through a DataGridViewAdapter to
 * Data.CollectionAdapter. The grid's columns map Selected, DisplayName, InstalledVersion and a
 * hidden ApplicationName. The caption is set in the constructor, and the grid binding happens on
 * Load.
 */
using System;
using System.Windows.Forms;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.InstallerApplication.Installer;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    /// <summary>
    /// Diese Form dient zum Auswählen der zu deinstallierenden Applikationen.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FormSelectDeinstallApplications : FormDeinstallerApplicationBase
    {
        DataGridViewAdapter GridAdapter;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FormSelectDeinstallApplications"/> Form.
        /// </summary>
        public FormSelectDeinstallApplications()
        {
            InitializeComponent();
            Globals.SetAutoScaleParameters(this);
            label1.Text = DIX.Text.Forms.SelectApplicationsToDeinstall;
        }

        private void CheckAll()
        {
            // Sets Selected to true on each ApplicationDeinstallInfo enumerated from Data.
            foreach (ApplicationDeinstallInfo appD in Data)
            {
                appD.Selected = true;
            }
        }

        private void FormSelectApplications_Load(object sender, EventArgs e)
        {
            GridAdapter = new DataGridViewAdapter(dataGrid);

            GridAdapter.ConfigureGrid(Data.CollectionAdapter);

            // The sizing modes are set after binding, so rows and columns fit the bound content.
            dataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;

            // Spalten auf den Inhalt größen
            dataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;

        }
    }
}
