namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    /// <summary>
    /// Where a configuration item is kept: the configuration file, the component's settings, or
    /// the settings of the component it is mapped to. Traces sort by the value.
    /// </summary>
    enum ConfigurationPropertyKind { Configuration, Setting, GlobalSetting }
}
