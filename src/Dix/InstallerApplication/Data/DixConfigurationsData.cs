using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using TordeRio.Dix.InstallerApplication.Registry;
using TordeRio.Dix.InstallerApplicationCommon;

namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// The configurations of the TelveRixInfo as a table the configuration grid binds to; the grid
    /// sets the Selected column of the row the user picks.
    /// </summary>
    class DixConfigurationsData : DataTable
    {
        private List<TelveRixInfoDixConfiguration> configurations = new List<TelveRixInfoDixConfiguration>();

        public DixConfigurationsData() : base("DixConfigurations")
        {
            Columns.Add("Selected", typeof(bool));
            Columns.Add("DisplayName", typeof(string));
            Columns.Add("Description", typeof(string));
            Columns.Add("Name", typeof(string));
            Columns.Add("ConfigurationId", typeof(string));
        }

        public void CollectData(TelveRixInfo info)
        {
            Rows.Clear();
            configurations = info.DixConfigurations;
            foreach (TelveRixInfoDixConfiguration conf in configurations)
            {
                Rows.Add(conf.Selected, conf.DisplayName, conf.Description, conf.Name, conf.ConfigurationId);
            }
        }

        /// <summary>
        /// The configuration named by the registry value "DixConfiguration" (case ignored), or null.
        /// </summary>
        public TelveRixInfoDixConfiguration GetForcedDixConfiguration()
        {
            string forcedName = InstallerRegistry.GetDixConfiguration();
            if (string.IsNullOrEmpty(forcedName))
            {
                return null;
            }
            foreach (TelveRixInfoDixConfiguration conf in configurations)
            {
                if (string.Equals(conf.Name, forcedName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return conf;
                }
            }
            Trace.WriteLine("Forced DixConfiguration not in the installation source: " + forcedName, "TelveRix");
            return null;
        }

        public bool IsAnyConfigurationSelected()
        {
            return GetSelectedConfigurationId() != null;
        }

        public string GetSelectedConfigurationId()
        {
            foreach (DataRow row in Rows)
            {
                if ((bool)row["Selected"])
                {
                    return (string)row["ConfigurationId"];
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the given configuration as the only selected row.
        /// </summary>
        public void SelectConfiguration(string configurationId)
        {
            foreach (DataRow row in Rows)
            {
                row["Selected"] = (string)row["ConfigurationId"] == configurationId;
            }
        }

        /// <summary>
        /// Hands the selected row back to the TelveRixInfo (nothing selected clears its selection).
        /// </summary>
        public void ApplySelection(TelveRixInfo info)
        {
            info.SelectConfiguration(GetSelectedConfigurationId());
        }
    }
}
