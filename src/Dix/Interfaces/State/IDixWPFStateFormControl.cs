namespace TordeRio.Dix.Interfaces.State
{
    /// <summary>
    /// Interface between DixStateform (WPF version) and the state logic
    /// </summary>
    public interface IDixWPFStateFormControl
    {
        /// <summary>
        /// The WPF control that is added to the container's panel and sized and captured by it.
        /// </summary>
        System.Windows.Controls.UserControl Control { get; }
        IDixStateLogicContext StateLogicContext { get; set; }
        void UpdateControls(UpdateControlArgs args);
        void UpdateText(UpdateTextArgs args);
        void Apply(ApplyArgs args);
        void HideControls();
        bool SetControlFocus(bool ok);
        /// <summary>
        /// Called by the container before a new WPF page replaces this one.
        /// </summary>
        void Dispose();
    }
}
