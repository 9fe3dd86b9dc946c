/*
 * Three configuration property write modes, All, Changes and Settings, numbered 0 to 2.
 */
namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    enum ConfigurationPropertyWriteMode { All, Changes, Settings }
}
