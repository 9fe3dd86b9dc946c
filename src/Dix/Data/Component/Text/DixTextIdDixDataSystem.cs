/*
 * Holds the System group of text ids. Empty is a public field, unlike the read-only Units
 * properties, so code can reassign it.
 */
namespace TordeRio.Dix.Data.Component.Text
{
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Language;
    using TordeRio.Dix.Microkernel;

#region DixTextIdDixDataSystem
    /// <summary>
    /// Text Strings of Dix.
    /// </summary>
    internal class DixTextIdDixDataSystem
    {

        #region Generated Fields

        public string Empty = "Dix.System.Empty";

        #endregion Generated Fields
    }
#endregion
}
