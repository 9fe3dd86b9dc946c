/*
 * Base of the DixData text-id tree, holding the DataSource and Units groups. Each instance creates
 * its own group objects, and DixTextIdDixDataRoot inherits both fields.
 */
namespace TordeRio.Dix.Data.Component.Text
{
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Language;
    using TordeRio.Dix.Microkernel;

#region DixTextIdDixData
    /// <summary>
    /// Text Strings of Dix.
    /// </summary>
    internal class DixTextIdDixData
    {

        #region Embedded classes

        internal DixTextIdDixDataDataSource DataSource = new DixTextIdDixDataDataSource();

        internal DixTextIdDixDataUnits Units = new DixTextIdDixDataUnits();

        #endregion
    }
#endregion
}
