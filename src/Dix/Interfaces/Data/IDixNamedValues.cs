using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Data
{
    /// <summary>
    /// Collection of named values looked up by name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixNamedValues
    {
        /// <summary>
        /// Number of values held.
        /// </summary>
        int Count
        { get; }

        /// <summary>
        /// Names of all values held.
        /// </summary>
        string[] Keys
        { get; }

        /// <summary>
        /// Adds a value.
        /// </summary>
        void Add(IDixNamedValue namedValue);
        /// <summary>
        /// Replaces or adds the value with the same name.
        /// </summary>
        void Set(IDixNamedValue namedValue);

        /// <summary>
        /// True if a value with this name is held.
        /// </summary>
        bool Contains(String name);

        /// <summary>
        /// Value with the given name.
        /// </summary>
        IDixNamedValue this[String name]
        { get; }

        /// <summary>
        /// Every collection should be set with these name value pairs, missed name value pairs will be set to the fallback value.
        /// </summary>
        void MixWithFallbackValues(IDixNamedValues fallbackValues);

        /// <summary>
        /// Partially fill from -> overwrite NamedValue only if not found OR Value is null or empty string.
        /// </summary>
        void FillFrom(IDixNamedValues namedValues);

        /// <summary>
        /// Sets the NamedValue stored in the Named Values to SourceID/SourcedisplayName/Unit NULL, if the value is NULL / "undefined".
        /// Necessary if the current component claims to have the value, even if it has not the correct one.
        /// </summary>
        /// <param name="SourceDisplayName">SourceDisplayName of the component that has not the value</param>
        /// <param name="SourceId">SourceId of the component that has not the value</param>
        void ResetItemsWithEmptyOrNullValue(string SourceDisplayName, string SourceId);
    }
}
