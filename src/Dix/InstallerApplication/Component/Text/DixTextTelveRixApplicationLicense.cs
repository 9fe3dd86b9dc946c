using System;
using TordeRio.Dix.Resource;

namespace TordeRio.Dix.InstallerApplication.Component.Text
{
  /// <summary>
  /// License text, read under "TelveRixApplication.License.LicenseAgreement" on each access.
  /// </summary>
  internal class DixTextTelveRixApplicationLicense
  {
    internal String LicenseAgreement { get { return Text.Store["TelveRixApplication.License.LicenseAgreement"]; } }
  }
}
