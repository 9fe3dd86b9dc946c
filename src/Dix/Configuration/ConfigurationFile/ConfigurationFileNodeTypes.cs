/*
 * Four configuration file node kinds, String, Font, StringArray and StringList, numbered 0 to 3.
 */
using System;

namespace TordeRio.Dix.Configuration.ConfigurationFile
{
    enum ConfigurationFileNodeTypes { String, Font, StringArray, StringList }
}
