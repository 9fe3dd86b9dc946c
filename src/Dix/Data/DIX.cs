namespace TordeRio.Dix.Data
{
    using TordeRio.Dix.Data.Component;

    /// <summary>
    /// Shortcuts of the DixData component.
    /// </summary>
    internal class DIX
    {
        public static DixDataComponent Component
        {
            get { return DixDataComponent.Singleton; }
        }
    }
}
