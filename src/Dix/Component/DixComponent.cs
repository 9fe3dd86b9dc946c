using System;
using System.Reflection;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.Component
{
    /// <summary>
    /// Base of every component: identity from its description, its directories and the interfaces
    /// it hands out through GetSupportedInterface.
    /// </summary>
    [ComVisible(false)]
    public class DixComponent : IDixComponent
    {
        protected DixComponentDescription description;
        protected DixComponentDirectories directories;

        public DixComponent(DixComponentDescription description)
        {
            this.description = description;
            directories = new DixComponentDirectories(description.ComponentName);
        }

        public IDixComponentDirectories Directories
        {
            get { return directories; }
        }

        public Guid ComponentId
        {
            get { return description.ComponentId; }
        }

        public string ComponentName
        {
            get { return description.ComponentName; }
        }

        /// <summary>
        /// Version of the assembly that holds the component.
        /// </summary>
        public Version ComponentVersion
        {
            get { return GetType().Assembly.GetName().Version; }
        }

        /// <summary>
        /// Value of the public property of that name on the component, or null.
        /// </summary>
        public string GetComponentProperty(string name)
        {
            PropertyInfo property = GetType().GetProperty(name);
            if (property == null)
                return null;
            object value = property.GetValue(this, null);
            return value == null ? null : value.ToString();
        }

        T IDixComponent.GetSupportedInterface<T>()
        {
            return GetSupportedInterface<T>();
        }

        /// <summary>
        /// Components override this to hand out their builder, installer, error table etc.
        /// </summary>
        protected virtual T GetSupportedInterface<T>() where T : class
        {
            return default(T);
        }
    }
}
