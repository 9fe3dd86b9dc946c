/*
 * Supplies the installer's error caption, error messages and a link text as read-only properties
 * that forward to Text.Store.
 */
using System;
using TordeRio.Dix.Resource;

namespace TordeRio.Dix.InstallerApplication.Component.Text
{
  /// <summary>
  /// Installer error texts, looked up on each read under
  /// "TelveRixApplication.Installer.&lt;Name&gt;" in Text.Store.
  /// </summary>
  internal class DixTextTelveRixApplicationInstaller
  {
    internal String ApplicationInstallationError { get { return Text.Store["TelveRixApplication.Installer.ApplicationInstallationError"]; } }
    internal String CannotInstallApplicationTelveRixIsTooOld { get { return Text.Store["TelveRixApplication.Installer.CannotInstallApplicationTelveRixIsTooOld"]; } }
    internal String ErrorCaption { get { return Text.Store["TelveRixApplication.Installer.ErrorCaption"]; } }
    /// <summary>
    /// Like the other getters, this only returns the text; nothing in this class acts on it as a
    /// link.
    /// </summary>
    internal String LinkChangeDixInstallation { get { return Text.Store["TelveRixApplication.Installer.LinkChangeDixInstallation"]; } }
  }
}
