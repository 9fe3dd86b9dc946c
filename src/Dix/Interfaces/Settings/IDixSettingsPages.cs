namespace TordeRio.Dix.Interfaces.Settings
{
  using System.Runtime.InteropServices;

  /// <summary>
  /// The settings pages (IDixSettingsPage) a component offers; IDixComponentManager.GetSettingsPages
  /// collects them per component.
  /// </summary>
  [ComVisible(false)]
  public interface IDixSettingsPages
  {
  }
}
