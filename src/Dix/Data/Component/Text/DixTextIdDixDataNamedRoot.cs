/*
 * Top entry of the text-id tree. StaticInstance lazily creates one shared instance, and its
 * DixData field holds a DixTextIdDixDataRoot, so ids are reached by paths such as
 * StaticInstance.DixData.Units.Bar.
 */
namespace TordeRio.Dix.Data.Component.Text
{
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Language;
    using TordeRio.Dix.Microkernel;

#region DixTextIdDixDataNamedRoot
    /// <summary>
    /// Text Strings of Dix.
    /// </summary>
    internal class DixTextIdDixDataNamedRoot
    {
        private static DixTextIdDixDataNamedRoot m_This;

        public static DixTextIdDixDataNamedRoot StaticInstance
        {
            get
            {
                // Created on first read and returned on every later read; nothing resets m_This.
                if (m_This == null)
                {
                    m_This = new DixTextIdDixDataNamedRoot();
                }
                return m_This;
            }
        }

        #region Generated Fields

        /// <summary>
        /// A separate DixTextIdDixDataRoot for each instance of this class, not the object returned
        /// by DixTextIdDixDataRoot.StaticInstance.
        /// </summary>
        public DixTextIdDixDataRoot DixData = new DixTextIdDixDataRoot();

        #endregion Generated Fields
    }
#endregion
}
