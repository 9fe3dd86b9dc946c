/*
 * Lock data written to and read from TelveRixLocks.xml through the shared serializer base: two
 * version strings and a list of obsolete installation content names.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using TordeRio.Dix.Serializer;

namespace TordeRio.Dix.InstallerApplication.InstallerLocks
{
  [ComVisibleAttribute(false)]
  public class TelveRixLocks : DixSerializerBase <TelveRixLocks>
  {
    // Öffentliche Konstanten
    public static readonly string TelveRixLocksFileExtension = "xml";
    public static readonly string TelveRixLocksFileName = "TelveRixLocks" + "." +
                                                              TelveRixLocksFileExtension;
    // Öffentliche Variablen
    public string InstallerLockVersion = "1.0.0.0";
    public string RequiredInstallerVersion = "1.0.0.0";
    /// <summary>
    /// Each list entry is serialized as a Content element.
    /// </summary>
    [XmlArrayItem( ElementName = "Content" )]
    public List <string> ObsoleteInstallationContents;

    /// <summary>
    /// Keeps the list non-null, so an empty lock set can still be iterated.
    /// </summary>
    public TelveRixLocks()
    {
      ObsoleteInstallationContents = new List <string>();
    }
  }
}
