using System;

namespace TordeRio.Dix.Interfaces
{
    /// <summary>
    /// Marks a configuration property as a setting: it is kept in the component's settings
    /// (property persister), not in the configuration file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DixSettingAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a configuration property as a global setting, kept in the settings of the component
    /// named by MapToComponent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DixGlobalSettingAttribute : Attribute
    {
        public string MapToComponent { get; set; }
    }
}
