using System;
using TordeRio.Dix.Resource;

namespace TordeRio.Dix.InstallerApplication.Component.Text
{
  /// <summary>
  /// Localized texts for data messages. Each read looks up
  /// "TelveRixApplication.Data.&lt;Name&gt;" in Text.Store anew; nothing is cached here, and
  /// keys must match the store exactly, including their spelling.
  /// </summary>
  internal class DixTextTelveRixApplicationData
  {
    internal String ApplicationGridCaption { get { return Text.Store["TelveRixApplication.Data.ApplicationGridCaption"]; } }
    internal String ApplicationInstalledVersionCaption { get { return Text.Store["TelveRixApplication.Data.ApplicationInstalledVersionCaption"]; } }
    internal String ApplicationNewVersionCaption { get { return Text.Store["TelveRixApplication.Data.ApplicationNewVersionCaption"]; } }
    internal String HintCaption { get { return Text.Store["TelveRixApplication.Data.HintCaption"]; } }
    internal String IllegalApplicationVersion { get { return Text.Store["TelveRixApplication.Data.IllegalApplicationVersion"]; } }
    internal String TheSelectedApplicationIsAlreadyInstalled { get { return Text.Store["TelveRixApplication.Data.TheSelectedApplicationIsAlreadyInstalled"]; } }
    internal String YouCannotDelectThisApplicationOtherApplicationsNeedIt { get { return Text.Store["TelveRixApplication.Data.YouCannotDelectThisApplicationOtherApplicationsNeedIt"]; } }
  }
}
