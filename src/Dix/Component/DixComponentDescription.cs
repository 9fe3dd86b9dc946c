using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Component
{
    /// <summary>
    /// Identity of a component; derived descriptions fill the fields in their constructor.
    /// </summary>
    [ComVisible(false)]
    public class DixComponentDescription
    {
        protected Guid componentId;
        protected string componentName;
        protected string componentRoot;

        public Guid ComponentId
        {
            get { return componentId; }
        }

        public string ComponentName
        {
            get { return componentName; }
        }

        public string ComponentRoot
        {
            get { return componentRoot; }
        }
    }
}
