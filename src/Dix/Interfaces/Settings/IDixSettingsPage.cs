/*
 * Declares settings page contracts: a page that creates its WinForms Control, saves and validates,
 * and a typed two-way copy between controls and a config object of type T.
 */
namespace TordeRio.Dix.Interfaces.Settings
{
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  [ComVisible(false)]
  public interface IDixSettingsPage
  {
    string PageId { get; }
    string PageDisplayName { get; }
    Control CreateSettingsPage();
    void SaveSettings();
    bool Validate();
    bool PasswordProtected { get; }
    string HelpId { get; }
    bool IsSubPage { get; }
    string PageCategory { get; }
  }

    /// <summary>
    /// Typed Settings page interface
    /// </summary>
    [ComVisible(false)]
    public interface IDixSettingsPageControl<T>
    {
        void FillControlsFromConfig(T config);
        void FillConfigFromControls(T config);
    }

    [ComVisible(false)]
    public interface IDixSettingsPageValidator
    {
        /// <summary>
        /// Has the same signature as IDixSettingsPage.Validate, so one public method can satisfy
        /// both interfaces.
        /// </summary>
        bool Validate();
    }
}
