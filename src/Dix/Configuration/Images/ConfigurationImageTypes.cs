using System;
using System.Drawing;

namespace TordeRio.Dix.Configuration.Images
{
    /// <summary>
    /// Property types that are configuration images: written by name, never mixed or reset.
    /// </summary>
    internal static class ConfigurationImageTypes
    {
        public static bool IsImageType(Type type)
        {
            return typeof(Image).IsAssignableFrom(type) || typeof(Icon).IsAssignableFrom(type);
        }
    }
}
