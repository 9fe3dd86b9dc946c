/*
 * Supplies the fixed identity of the DixXCeedZip component (its GUID, name and temp-relative
 * root), plus a directory helper that adds an Sfx subfolder.
 */
using System;
using TordeRio.Dix.Component;

namespace TordeRio.Dix.XCeedZip.Component
{
    internal class DixXCeedZipComponentDescription : DixComponentDescription
    {
        public const Int32 ErrorBase = 512000;
        public DixXCeedZipComponentDescription()
        {
            componentId = new Guid("4ab128f5-2a25-4359-a4de-803b64a72694");
            componentName = "DixXCeedZip";
            componentRoot = @"Temp\DixXCeedZip\DixXCeedZip";
        }
    }

    internal class DixXCeedZipComponentDirectories : DixComponentDirectories
    {
        public DixXCeedZipComponentDirectories(string componentName)
            : base(componentName)
        {
        }
        /// <summary>
        /// Appends straight onto Component, so Component must end with a separator: "X\" gives
        /// "X\Sfx\".
        /// </summary>
        public string Sfx { get { return Component + @"Sfx\"; } }
    }
}
