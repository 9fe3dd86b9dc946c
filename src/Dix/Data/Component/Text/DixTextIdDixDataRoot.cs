/*
 * Root of the DixData text ids. It inherits the DataSource and Units groups, adds the System group
 * and a None id, and offers its own lazily created StaticInstance, separate from the one reached
 * through DixTextIdDixDataNamedRoot.
 */
namespace TordeRio.Dix.Data.Component.Text
{
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Language;
    using TordeRio.Dix.Microkernel;

#region DixTextIdDixDataRoot
    /// <summary>
    /// Text Strings of Dix.
    /// </summary>
    internal class DixTextIdDixDataRoot : DixTextIdDixData
    {
        private static DixTextIdDixDataRoot m_This;

        public static DixTextIdDixDataRoot StaticInstance
        {
            get
            {
                if (m_This == null)
                {
                    m_This = new DixTextIdDixDataRoot();
                }
                return m_This;
            }
        }

        /// <summary>
        /// Always returns the empty string rather than a prefixed key like the other ids.
        /// </summary>
        public string None
        {
            get { return ""; }
        }

        #region Generated Fields

        /// <summary>
        /// A member named System hides the System namespace inside this class, so framework types
        /// here need global::System qualification.
        /// </summary>
        public DixTextIdDixDataSystem System = new DixTextIdDixDataSystem();

        #endregion Generated Fields
    }
#endregion
}
