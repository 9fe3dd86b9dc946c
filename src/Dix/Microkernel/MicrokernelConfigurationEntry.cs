/*
 * Holds one registration parsed from the microkernel configuration: component name, implementing
 * type name, interface name, assembly name, creation mode and several flags. The public properties
 * are read and written by the factory's parser. The explicit ITypeReference members expose the
 * same values read-only to callers, and the factory hands these objects out and later matches them
 * by reference.
 */
using System;
using TordeRio.Dix.Interfaces.Microkernel;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Microkernel
{
    /// <summary>
    /// Class representing an Entry in Microkernekl Configuration File.
    /// </summary>
    [ComVisible(false)]
    public class MicrokernelConfigurationEntry: ITypeReference
    {
        /// <summary>
        /// Same literal that the factory compares AssemblyName against to create the type from the
        /// executing assembly.
        /// </summary>
        public const string Internal = "Internal";
        //COM Visible false, because of ITypeReference

        private bool coreExtensionComponent = false;
        private bool applicationStartupInitialization = false;

        private bool defaultimpl = false;

        /// <summary>
        /// Entries whose XML has no ObjectCreationMode element, and entries built by the
        /// three-argument constructor, are created in Singleton mode.
        /// </summary>
        DixObjectCreationMode creationMode = DixObjectCreationMode.Singleton;
        /// <summary>
        /// Exposed only through ITypeReference.ProxyComponentName; it is protected so that derived
        /// entries can reach it.
        /// </summary>
        protected string proxycomponentname = "";

        public MicrokernelConfigurationEntry()
        { }


        /// <summary>
        /// Starting as empty strings, these give the factory's comparisons and its Trim call a
        /// value for elements that are absent from the XML.
        /// </summary>
        private string componentName = "";
        private string implementingType = "";
        private string implementedInterface = "";
        private string assemblyName = "";
 
        private string description="";
        private string displayname = "";

        /// <summary>
        /// Initialize a Entry in Microkernel Configuration File.
        /// </summary>
        /// <param name="compName"></param>
        /// <param name="impType"></param>
        /// <param name="Interface"></param>
        public MicrokernelConfigurationEntry(string compName, string impType, string Interface)
        {
            // AssemblyName stays empty, so the factory derives the assembly file from the
            // component name.
            componentName = compName;
            implementingType = impType;
            implementedInterface = Interface;
            creationMode = DixObjectCreationMode.Singleton;
        }

        /// <summary>
        /// Name of the dll containing the specimentation of this entry
        /// </summary>
        public string ComponentName
        {
            // Used as the key in the factory's enabled and disabled lists and to build the
            // assembly file name.
            get
            {
                return componentName;
            }
            set
            {
                componentName = value;
            }
        }

        /// <summary>
        /// Implementation of the interface.
        /// </summary>
        public string ImplementingType
        {
            get
            {
                return implementingType;
            }
            set
            {
                implementingType = value;
            }
        }

        /// <summary>
        /// Object type that code uses to reference this entry.
        /// </summary>
        public string ImplementedInterface
        {
            // Compared by the factory against Type.FullName, so it must hold the full
            // namespace-qualified name.
            get
            {
                return implementedInterface;
            }
            set
            {
                implementedInterface = value;
            }
        }

        /// <summary>
        /// Path where the implementation of the interface is stored.
        /// </summary>
        public string AssemblyName
        {
            // Holds "Internal", an explicit file to load from, or empty to derive the file from
            // ComponentName.
            get
            {
                return assemblyName;
            }
            set
            {
                assemblyName = value;
            }
        }

        public bool CoreExtensionComponent
        {
            get { return coreExtensionComponent; }
            set { coreExtensionComponent = value; }
        }

        public bool ApplicationStartupInitialization
        {
            get { return applicationStartupInitialization; }
            set { applicationStartupInitialization = value; }
        }

        public bool DefaultImplementation
        {
            get { return defaultimpl; }
            set { defaultimpl = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string DisplayName
        {
            get { return displayname; }
            set { displayname = value; }
        }
        /// <summary>
        /// Gets or sets the creation mode of this instance e.g. Singelton.
        /// </summary>
        public DixObjectCreationMode ObjectCreationMode
        {
            get { return creationMode; }
            set { creationMode = value; }
        }

        #region ITypeReference Members

        /// <summary>
        /// These explicit members are visible only through ITypeReference and return the same
        /// values as the public properties; InterfaceTypeName maps to ImplementedInterface.
        /// </summary>
        string ITypeReference.Description
        {
            get { return this.Description; }
        }

        string ITypeReference.ComponentName
        {
            get { return this.ComponentName; }
        }

        string ITypeReference.InterfaceTypeName
        {
            get { return this.ImplementedInterface; }
        }

        string ITypeReference.DisplayName
        {
            get { return this.DisplayName; }
        }

        bool ITypeReference.CoreExtensionComponent
        {
            get { return this.CoreExtensionComponent; }
        }

        string ITypeReference.ProxyComponentName
        {
            get { return proxycomponentname; }
        }


        bool ITypeReference.ApplicationStartupInitialization
        {
            // Reads the backing field directly, which gives the same value as the
            // ApplicationStartupInitialization property.
            get { return this.applicationStartupInitialization; }
        }

        #endregion
    }
}
