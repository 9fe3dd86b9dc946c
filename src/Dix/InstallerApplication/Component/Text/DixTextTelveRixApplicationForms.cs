/*
 * Provides the wizard's captions, button labels and progress texts as read-only string properties;
 * instances hold no state, so any instance returns the same texts.
 */
using System;
using TordeRio.Dix.Resource;

namespace TordeRio.Dix.InstallerApplication.Component.Text
{
  /// <summary>
  /// Localized dialog and button texts. Each getter reads
  /// "TelveRixApplication.Forms.&lt;Name&gt;" from Text.Store on every access, so the result
  /// follows whatever the store currently holds. Renaming a property does not rename its key.
  /// </summary>
  internal class DixTextTelveRixApplicationForms
  {
    /// <summary>
    /// Whatever the store yields for a key, including an absent one, is returned unchanged; no
    /// fallback text is applied in this class.
    /// </summary>
    internal String AcceptLicenseAgreement { get { return Text.Store["TelveRixApplication.Forms.AcceptLicenseAgreement"]; } }
    internal String Autostart { get { return Text.Store["TelveRixApplication.Forms.Autostart"]; } }
    /// <summary>
    /// Kept separate from Autostart under its own key, so the two may resolve to different texts.
    /// </summary>
    internal String AutostartDixManagerOnWindowsStart { get { return Text.Store["TelveRixApplication.Forms.AutostartDixManagerOnWindowsStart"]; } }
    internal String ButtonCancel { get { return Text.Store["TelveRixApplication.Forms.ButtonCancel"]; } }
    internal String ButtonNext { get { return Text.Store["TelveRixApplication.Forms.ButtonNext"]; } }
    internal String ButtonPrevious { get { return Text.Store["TelveRixApplication.Forms.ButtonPrevious"]; } }
    internal String Caption { get { return Text.Store["TelveRixApplication.Forms.Caption"]; } }
    /// <summary>
    /// Deinstalling and installing texts are separate keys, so each needs its own entry in the
    /// store.
    /// </summary>
    internal String DeinstallingApplication { get { return Text.Store["TelveRixApplication.Forms.DeinstallingApplication"]; } }
    internal String InstallingApplication { get { return Text.Store["TelveRixApplication.Forms.InstallingApplication"]; } }
    internal String InstallingData { get { return Text.Store["TelveRixApplication.Forms.InstallingData"]; } }
    internal String SelectApplicationsToDeinstall { get { return Text.Store["TelveRixApplication.Forms.SelectApplicationsToDeinstall"]; } }
    internal String SelectApplicationsToInstall { get { return Text.Store["TelveRixApplication.Forms.SelectApplicationsToInstall"]; } }
  }
}
