using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Reflection;
using TordeRio.Dix.Interfaces.Logging;
using TordeRio.Dix.Interfaces.Microkernel;
using TordeRio.Dix.Interfaces.General;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Core.Interfaces.Client;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Interfaces.Repository;
using TordeRio.Dix.Microkernel.Signature;

namespace TordeRio.Dix.Microkernel
{
    /// <summary>
    /// Singleton class to create objects. Every object that must be created for a
    /// dix application must be registered in the  DixMicrokernelConfiguration.xml file..
    /// </summary>
    internal class DixObjectFactoryIntern
    {
        //Some collections to store ComponentData (Defined in Microkernelconfigurationfile)
        List<MicrokernelConfigurationEntry> m_ComponentList;
        /// <summary>
        /// Entries parsed from MicrokernelProxyEntry elements; each one lists, in
        /// ProxyForComponents, the component names it stands in for.
        /// </summary>
        List<MicrokernelProxyEntry> m_ProxyList;
        /// <summary>
        /// The entries of m_ComponentList whose component name no proxy entry lists;
        /// CreateProxyComponents rebuilds it, and GetTypeReferenceList reads it for any filter
        /// other than All.
        /// </summary>
        List<MicrokernelConfigurationEntry> m_ComponentListWithoutProxys;

        //Creator for remote objects
        IDixClientRemoteObjectFactory m_ClientRemoteObjectFactory;

        //Singleton object list
        DixObjectFactroyInternMaps m_Maps;

        //List of interfaces, that are available for more than one implementation.
        Dictionary<string, MicrokernelConfigurationEntry> m_DuplicatedInterfaces;
        Dictionary<string, MicrokernelConfigurationEntry> m_Components;
        /// <summary>
        /// CheckMicrokernelConfiguration rejects a whole batch of entries if any of them implements
        /// an interface named here.
        /// </summary>
        List<string> m_NotSupportedInterfaces;

        //Enabled components
        List<string> m_EnabledComponents;
        /// <summary>
        /// Names whose ComponentEnabled element parsed to false; RefresEnabledComponents strips
        /// these from both enabled lists.
        /// </summary>
        List<string> m_DisabledComponents;
        /// <summary>
        /// Names enabled by the configuration itself; SetEnabledComponents always appends these to
        /// the caller's list, so they cannot be switched off that way.
        /// </summary>
        List<string> m_EnabledComponentstemp;
        /// <summary>
        /// Every component name read from configuration, enabled or not, and in read order;
        /// EnableAllComponents copies it back into the enabled lists.
        /// </summary>
        List<string> m_EnabledComponentAll;

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static DixObjectFactoryIntern m_This;

        /// <summary>
        /// ctor: Initalize instance data.
        /// </summary>
        private DixObjectFactoryIntern()
        {

            //Dictionary to store already create objects
            m_Components = new Dictionary<string, MicrokernelConfigurationEntry>();
            // m_Maps owns the instance caches: SingleObjects keyed by implementing type name, and
            // SingleObjectsPerInstance keyed by application name and then by implementing type
            // name.
            m_Maps = new DixObjectFactroyInternMaps();

            m_NotSupportedInterfaces = new List<string>();

            m_ComponentList = new List<MicrokernelConfigurationEntry>();
            m_ProxyList = new List<MicrokernelProxyEntry>();
            m_ComponentListWithoutProxys = new List<MicrokernelConfigurationEntry>();

            m_EnabledComponents = new List<string>();
            m_DisabledComponents = new List<string>();
            m_EnabledComponentstemp = new List<string>();
            m_EnabledComponentAll = new List<string>();

            // With the flag off the lists stay empty until AddConfiguration runs;
            // m_DuplicatedInterfaces is assigned only by CheckDuplicatedInterfaces, which
            // Initalize and AddConfiguration call.
            if (DixMicrokernel.ReadMicrokernelConfigurationFile)
            {
                // Initalize returns false only when the signature check fails, and this turns that
                // into an exception; a missing file returns true with nothing loaded.
                if (!Initalize())
                {
                    throw new Exception("DixMicrokernel ERROR");
                }
            }
        }

        public static DixObjectFactoryIntern Factory
        {
            get
            {
                // Lazy creation, so the configuration file is read on the first access to Factory
                // rather than at type load.
                if (m_This == null)
                {
                    m_This = new DixObjectFactoryIntern();
                }

                return m_This;
            }
        }

        /// <summary>
        /// Enables all components.
        /// </summary>
        public void EnableAllComponents()
        {
            // The disabled list is cleared as well, so later RefresEnabledComponents calls remove
            // nothing until new entries are parsed as disabled.
            m_EnabledComponents.Clear();
            m_EnabledComponentstemp.Clear();
            m_DisabledComponents.Clear();

            foreach (string name in m_EnabledComponentAll)
            {
                m_EnabledComponents.Add(name);
                m_EnabledComponentstemp.Add(name);
            }

        }

        /// <summary>
        /// The active set becomes the caller's names followed by the configuration-enabled names;
        /// for example, configuration-enabled {A, B} with a caller list {C} gives {C, A, B}, and a
        /// null or empty list gives {A, B}. m_DisabledComponents is not consulted, so a caller can
        /// enable a component that the configuration disabled.
        /// </summary>
        public void SetEnabledComponents(List<string> components)
        {
            m_EnabledComponents.Clear();

            if (components != null && components.Count > 0)
            {
                m_EnabledComponents.AddRange(components);
            }

            m_EnabledComponents.AddRange(m_EnabledComponentstemp);

        }

        public bool IsComponentEnabled(string component)
        {

            // List.Contains uses ordinal, case-sensitive string equality, so names must match the
            // configuration exactly.
            return m_EnabledComponents.Contains(component);
        }


        /// <summary>
        /// Gets the MicrokernelConfiguration Entry for an interface.
        /// </summary>
        /// <param name="obType"></param>
        /// <returns> </returns>
        public MicrokernelConfigurationEntry GetMicrokernelConfig(string obType)
        {
            // Returns the first entry for the interface name in configuration order, whether its
            // component is enabled or not, or null when none matches.
            MicrokernelConfigurationEntry objReturn = null;

            foreach (MicrokernelConfigurationEntry entry in m_ComponentList)
            {

                if (entry.ImplementedInterface == obType)
                {
                    objReturn = entry;
                    break;
                }
            }

            return objReturn;
        }


        /// <summary>
        /// Loads the type implementing the interface.
        /// </summary>
        /// <param name="strType"></param>
        /// <returns></returns>
        public Type CreateTypeInfo(string strType)
        {
       
            Type t = null;


            //Search object type
            foreach (MicrokernelConfigurationEntry entry in m_ComponentList)
            {
                // Only the first enabled entry for the interface counts. The assembly path comes
                // from the component name through GetAssemblyPath, not from AssemblyName, so an
                // entry marked Internal still resolves against the component-named file.
                if ((m_EnabledComponents.Contains(entry.ComponentName)) && (entry.ImplementedInterface == strType))
                {

                    string strAssembly = this.GetAssemblyPath(entry);
                    Trace.WriteLine("Starting Assembly.LoadFrom: " + strAssembly, "DixMicrokernel");
                    // Assembly.GetType returns null when the named type is absent from that
                    // assembly, so a null result can mean either no matching entry or no such
                    // type.
                    t = Assembly.LoadFrom(strAssembly).GetType(entry.ImplementingType);
                    break;
                }
            }

            return t;
        }

        /// <summary>
        /// Creates instance by id.
        /// Has to be of type DixMicrokernel.ObjectCreationMode.New.
        /// </summary>
        /// <param name="obType"> Interface or abstract type of the object </param>
        /// <param name="app"> Application name to enable singleton per application</param>
        /// <returns> Returns reference to instance. </returns>
        public Object CreateObject(string obType, string app)
        {
            //Define an object as return value.
            object objReturn = null;

            //Search object type
            foreach (MicrokernelConfigurationEntry entry in m_ComponentList)
            {
                // Takes the first enabled entry for the interface name in configuration order and,
                // unlike CreateObject(Type), ignores DefaultImplementation. A creation mode
                // outside the three cases in CreateInstance leaves the result null and also ends
                // in the exception below.
                if ((m_EnabledComponents.Contains(entry.ComponentName))
                   && (entry.ImplementedInterface == obType))
                {
                    objReturn = CreateInstance(entry, app);
                    break;
                }
            }

            if (objReturn == null)
            {
                throw new Exception(obType + " not available in Componentscollection");
            }

            return objReturn;
        }

        /// <summary>
        /// Creates instance by id.
        /// Has to be of type DixMicrokernel.ObjectCreationMode.New.
        /// </summary>
        /// <param name="obType"> Abstract type of the object </param>
        /// <returns> Returns reference to instance. </returns>
        public Object CreateObjectSingelton(System.Type obType)
        {
            //Define an object as return value.
            object objReturn = null;
            // Matches on ImplementingType, the concrete class full name, rather than on the
            // interface; when nothing matches the method returns null without throwing.
            MicrokernelConfigurationEntry entry = null;

            try
            {
                if (m_ComponentList != null)
                {
                    //Search object type
                    foreach (MicrokernelConfigurationEntry lentry in m_ComponentList)
                    {
                        if ((m_EnabledComponents.Contains(lentry.ComponentName)) &&
                            (lentry.ImplementingType == obType.FullName))
                        {
                            // This throws before entry is assigned, so the catch below wraps only
                            // the inner exception text.
                            if (lentry.ObjectCreationMode != DixObjectCreationMode.Singleton)
                            {
                                throw new Exception("Interface " + lentry.ImplementedInterface + " can not be singelton.");
                            }
                            else
                            {
                                entry = lentry;
                                // The overload without an application name uses
                                // DixApplicationNames.LocalApplication.
                                objReturn = CreateInstance(lentry);
                                break;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as a plain Exception whose message carries the entry's
                // types, when known, and the inner exception text; the original exception type is
                // not kept, so callers can only catch Exception.
                string strErr = "";
                if (entry != null)
                {
                    strErr = "Can not create Object " + entry.ImplementingType + " " + entry.ImplementedInterface + "\n";
                    strErr += ex.ToString();
                }
                else
                {
                    strErr = ex.ToString();
                }
                throw new Exception(strErr);
            }
            return objReturn;
        }

        /// <summary>
        /// Creates instance for component.
        /// </summary>
        /// <param name="obType"> Abstract type of the object </param>
        /// <param name="component"></param>
        /// <returns> Returns reference to instance. </returns>
        public Object CreateObjectOfComponent(System.Type obType, string component)
        {
            // Returns null when no enabled entry for the interface has this component name;
            // otherwise the reference is resolved again by identity in
            // CreateObject(ITypeReference).
            ITypeReference entry = GetTypeReference(obType, component);
            if (entry == null)
            {
                return null;
            }
            else
            {

                return CreateObject(entry);
            }
        }

        public Object CreateIDixRepositoryObject()
        {
            // Chooses between two repository components by name according to
            // DixProject.IsSVNDixSourceRoot(); the result is null when the chosen component is
            // missing or disabled.
            string strRespositoryToUse = "DixVSSRepository";
            if (DixProject.IsSVNDixSourceRoot())
                strRespositoryToUse = "DixSVNRepository";

            Object objReturn = null;
            //Search object type
            foreach (MicrokernelConfigurationEntry entry in m_ComponentList)
            {
                if ((m_EnabledComponents.Contains(entry.ComponentName))
                   && (entry.ImplementedInterface == typeof(IDixRepository).ToString())
                   && (entry.ComponentName == strRespositoryToUse)
                   )
                {
                    objReturn = CreateInstance(entry);
                    break;
                }
            }


            return objReturn;
        }

        /// <summary>
        /// Creates instance of interface
        /// </summary>
        /// <param name="obType"> Type of the interface  </param>
        /// <returns> Returns reference to interface. </returns>
        public Object CreateObject(System.Type obType)
        {
            //Define an object as return value.
            object objReturn = null;
            MicrokernelConfigurationEntry entry = null;

            try
            {
                // An interface counts as duplicated when it appears in two or more configuration
                // entries, enabled or not. Such interfaces need an entry flagged
                // DefaultImplementation, except IDixRepository, which is chosen by component name
                // instead. Example: IFoo registered by A (no default) and by B (default) creates
                // B; an IFoo registered only once creates its first enabled entry.
                if (m_DuplicatedInterfaces.ContainsKey(obType.FullName))
                {

                    if (obType == typeof(IDixRepository))
                    {
                        objReturn = CreateIDixRepositoryObject();
                    }
                    else
                    {
                        //Search object type
                        foreach (MicrokernelConfigurationEntry lentry in m_ComponentList)
                        {
                            if ((m_EnabledComponents.Contains(lentry.ComponentName))
                               && (lentry.ImplementedInterface == obType.FullName)
                               && (lentry.DefaultImplementation))
                            {
                                entry = lentry;
                                objReturn = CreateInstance(lentry);
                                break;
                            }
                        }
                        if (objReturn == null)
                        {
                            // No entry has been assigned at this point, so the catch reports only
                            // this message.
                            throw new Exception("No defaultimpl set (Check MicrokernelConfig). " + obType.FullName);
                        }
                    }
                }
                else
                {
                    //Search object type
                    foreach (MicrokernelConfigurationEntry lentry in m_ComponentList)
                    {
                        if ((m_EnabledComponents.Contains(lentry.ComponentName))
                           && (lentry.ImplementedInterface == obType.FullName))
                        {
                            entry = lentry;
                            objReturn = CreateInstance(lentry);
                            break;
                        }
                    }
                }

                // This also catches a null from CreateIDixRepositoryObject, so a missing
                // repository component throws here.
                if (objReturn == null)
                {
                    throw new Exception(obType.ToString() + " not available in Componentscollection");
                }
            }

            catch (Exception ex)
            {
                string strErr = "";
                if (entry != null)
                {
                    strErr = "Can not create Object " + entry.ImplementingType + " " + entry.ImplementedInterface + "\n";
                    strErr += ex.ToString();
                }
                else
                {
                    strErr = ex.ToString();
                }
                throw new Exception(strErr);
            }

            return objReturn;
        }

        /// <summary>
        /// Creates a remote object through the client remote object factory.
        /// </summary>
        /// <param name="strAppID"> AppID of client System.AppDomain.CurrentDomain.FriendlyName </param>
        /// <returns></returns>
        public Object CreateRemoteObject<T>(string strAppID)
        {
            // The remote object factory is itself resolved through this microkernel once and then
            // reused for every later call.
            if (m_ClientRemoteObjectFactory == null)
            {
                m_ClientRemoteObjectFactory = (IDixClientRemoteObjectFactory)CreateObject(typeof(IDixClientRemoteObjectFactory));
            }

            Object objReturn = null;
            objReturn = m_ClientRemoteObjectFactory.CreateRemoteObject<T>(strAppID);
            return objReturn;
        }

        /// <summary>
        /// Creates object from reference.
        /// </summary>
        /// <param name="obType"> Reference to object  </param>
        /// <returns> Returns reference to interface. </returns>
        public Object CreateObject(TordeRio.Dix.Interfaces.Microkernel.ITypeReference obType)
        {
            //Define an object as return value.
            object objReturn = null;
            MicrokernelConfigurationEntry entry = null;

            try
            {
                if (m_ComponentList != null)
                {
                    //Search object type
                    foreach (MicrokernelConfigurationEntry lentry in m_ComponentList)
                    {
                        // Matching is by reference identity: obType must be the very entry object
                        // taken from m_ComponentList, for example one returned by
                        // GetTypeReference. A separate object with equal values does not match,
                        // and proxy entries, which live in m_ProxyList, never do.
                        if ((m_EnabledComponents.Contains(lentry.ComponentName)) && ((object)lentry == (object)obType))
                        {

                            entry = lentry;
                            objReturn = CreateInstance(lentry);
                            break;
                        }

                    }
                }

                if (objReturn == null)
                {
                    throw new Exception(obType.ToString() + " not available in Componentscollection");
                }
            }
            catch (Exception ex)
            {
                string strErr = "";
                if (entry != null)
                {
                    strErr = "Can not create Object " + entry.ImplementingType + " " + entry.ImplementedInterface + "\n";
                    strErr += ex.ToString();
                }
                else
                {
                    strErr = ex.ToString();
                }
                throw new Exception(strErr);
            }

            return objReturn;
        }

        /// <summary>
        /// Get a List with references to interface.
        /// </summary>
        /// <param name="obType">Interface type.</param>
        /// <returns>A List of ITypeRefrences.</returns>
        public List<TordeRio.Dix.Interfaces.Microkernel.ITypeReference> GetTypeReferenceList(System.Type obType)
        {
            // The All filter searches m_ComponentList, so components covered by a proxy are
            // included.
            return GetTypeReferenceList(obType, TypeReferenceFilter.All);
        }

        /// <summary>
        /// Returns reference to interface of component.
        /// </summary>
        /// <param name="obType">Interfacetype</param>
        /// <param name="componentName"></param>
        /// <returns>Reference to typeinfo</returns>
        public TordeRio.Dix.Interfaces.Microkernel.ITypeReference GetTypeReference(System.Type obType, string componentName)
        {
            TordeRio.Dix.Interfaces.Microkernel.ITypeReference objReturn = null;

            //Search object type
            foreach (TordeRio.Dix.Interfaces.Microkernel.ITypeReference entry in this.GetTypeReferenceList(obType))
            {
                // Returns the first enabled entry for the interface in configuration order that
                // has this component name, or null.
                if (entry.ComponentName == componentName)
                {

                    objReturn = entry;
                    break;
                }

            }

            return objReturn;
        }

        /// <summary>
        /// Gets typereference
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <param name="implementingType"></param>
        /// <returns></returns>
        public TordeRio.Dix.Interfaces.Microkernel.ITypeReference GetTypeReference(System.Type interfaceType, System.Type implementingType)
        {
            ITypeReference returnReference = null;
            foreach (ITypeReference typeReference in this.GetTypeReferenceList(interfaceType))
            {
                // The list holds only MicrokernelConfigurationEntry objects, so the cast yields a
                // value; the comparison is against the implementing type's full name.
                if ((typeReference as MicrokernelConfigurationEntry).ImplementingType == implementingType.FullName)
                {
                    returnReference = typeReference;
                    break;
                }
            }

            return returnReference;
        }

        /// <summary>
        /// Get a List with references to interface restricted by filter.
        /// </summary>
        /// <param name="obType">Interface type.</param>
        /// <param name="obFilter">TypeReferenceFilter.</param>
        /// <returns>A List of ITypeRefrences.</returns>
        public List<TordeRio.Dix.Interfaces.Microkernel.ITypeReference> GetTypeReferenceList(
            System.Type obType,
            TypeReferenceFilter obFilter)
        {
            List<TordeRio.Dix.Interfaces.Microkernel.ITypeReference> objReturn = new List<ITypeReference>();

            //Search object type
            if (obFilter == TypeReferenceFilter.All)
            {
                foreach (MicrokernelConfigurationEntry entry in m_ComponentList)
                {
                    if ((m_EnabledComponents.Contains(entry.ComponentName))
                    && (entry.ImplementedInterface == obType.FullName))
                    {
                        objReturn.Add(entry);
                    }
                }
            }
            else
            {
                foreach (MicrokernelConfigurationEntry entry in m_ComponentListWithoutProxys)
                {
                    if ((m_EnabledComponents.Contains(entry.ComponentName))
                         && (entry.ImplementedInterface == obType.FullName))
                    {
                        objReturn.Add(entry);
                    }
                }
            }

            return objReturn;
        }

        /// <summary>
        /// The constructor always sets m_ComponentList, so the else branch is the usual one.
        /// Parsing goes through GetEntry, which already updates the enabled lists, so the steps
        /// after it re-strip disabled names and rebuild the duplicate map and the proxy-less list
        /// over the combined entries.
        /// </summary>
        public void AddConfiguration(string xmlString)
        {

            if (m_ComponentList == null)
            {
                List<MicrokernelConfigurationEntry> entryList = this.FromString(xmlString);
                CheckMicrokernelConfiguration(entryList);
                m_ComponentList = entryList;
                m_ProxyList = this.FromProxyString(xmlString);

            }
            else
            {
                List<MicrokernelConfigurationEntry> entryList = this.FromString(xmlString);
                CheckMicrokernelConfiguration(entryList);
                m_ComponentList.AddRange(entryList);
                // Proxy parsing also runs each element through GetEntry, so a proxy's own
                // component name is added to the enabled and all-component lists as well.
                m_ProxyList.AddRange(this.FromProxyString(xmlString));
            }

            // Run after both parses so that names disabled in this string or in earlier loads are
            // removed again.
            this.RefresEnabledComponents();

            this.CheckDuplicatedInterfaces();

            CreateProxyComponents();
        }

        /// <summary>
        /// app matters only for SingletonPerApplication caching and for the name handed to
        /// IObjectCreationContext.
        /// </summary>
        private Object CreateInstance(MicrokernelConfigurationEntry obEntry, string app)
        {
            Object objReturn = null;

            try
            {

                switch (obEntry.ObjectCreationMode)
                {

                    case DixObjectCreationMode.Singleton:

                        objReturn = GetSingeltonObject(obEntry);

                        break;

                    case DixObjectCreationMode.SingletonPerApplication:

                        objReturn = GetSingeltonPerApplicationObject(obEntry, app);

                        break;


                    case DixObjectCreationMode.New:

                        objReturn = GetNewObject(obEntry);

                        break;
      
                }


                // Runs for cached objects as well, so a per-application object has its
                // CallingApplicationName set again on every request.
                if (objReturn != null)
                {
                    // SetCallingApplication throws for Singleton-mode objects that implement
                    // IObjectCreationContext.
                    SetCallingApplication(objReturn, app, obEntry);
                }

            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // The bare throw keeps the original exception and stack trace after tracing.
                throw;
            }

            return objReturn;


        }

        /// <summary>
        /// Same dispatch as the overload above, with the application fixed to
        /// DixApplicationNames.LocalApplication for per-application caching and the creation
        /// context.
        /// </summary>
        private Object CreateInstance(MicrokernelConfigurationEntry obEntry)
        {
            Object objReturn = null;

            try
            {

                switch (obEntry.ObjectCreationMode)
                {

                    case DixObjectCreationMode.Singleton:

                        objReturn = GetSingeltonObject(obEntry);

                        break;

                    case DixObjectCreationMode.SingletonPerApplication:
                        objReturn = GetSingeltonPerApplicationObject(obEntry, DixApplicationNames.LocalApplication);

                        break;


                    case DixObjectCreationMode.New:

                        objReturn = GetNewObject(obEntry);

                        break;
      
                }


                if (objReturn != null)
                {
                    SetCallingApplication(objReturn, DixApplicationNames.LocalApplication, obEntry);
                }

            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                throw;
            }

            return objReturn;

        }

        //Singleton
        private Object GetSingeltonObject(MicrokernelConfigurationEntry obEntry)
        {

            // The key is ImplementingType, so entries for different interfaces or components that
            // share an implementing type share one instance; for example, IA and IB both mapped to
            // X yield the same X.
            if (m_Maps.SingleObjects.ContainsKey(obEntry.ImplementingType))
            {
                return m_Maps.SingleObjects[obEntry.ImplementingType];
            }
            else
            {
                m_Maps.SingleObjects[obEntry.ImplementingType] = this.CreateInternObject(obEntry);
                return m_Maps.SingleObjects[obEntry.ImplementingType];
            }
        }

        private Object GetSingeltonPerApplicationObject(MicrokernelConfigurationEntry obEntry, string app)
        {

            // The inner dictionary for an application is created on first use; applications "A"
            // and "B" each get their own instance of the same implementing type.
            if (!m_Maps.SingleObjectsPerInstance.ContainsKey(app))
            {
                m_Maps.SingleObjectsPerInstance[app] = new Dictionary<string, object>();
            }

            if (m_Maps.SingleObjectsPerInstance[app].ContainsKey(obEntry.ImplementingType))
            {
                return m_Maps.SingleObjectsPerInstance[app][obEntry.ImplementingType];
            }
            else
            {
                m_Maps.SingleObjectsPerInstance[app][obEntry.ImplementingType] = this.CreateInternObject(obEntry);
                return m_Maps.SingleObjectsPerInstance[app][obEntry.ImplementingType];
            }
        }

        private Object GetNewObject(MicrokernelConfigurationEntry obEntry)
        {
            // No caching: every call constructs a new instance.
            return this.CreateInternObject(obEntry);
        }


        private Object CreateInternObject(MicrokernelConfigurationEntry obEntry)
        {
            // AssemblyName decides where the type is loaded from: "Internal", an explicit file, or
            // an empty value meaning a file derived from the component name.
            string strFile = obEntry.AssemblyName.Trim();
            Object objReturn = null;

            // The Remoting mode is rejected here before any assembly is touched.
            if (obEntry.ObjectCreationMode == DixObjectCreationMode.Remoting)
            {
                throw new Exception("The Microkernel can not create a Remoting Object.");
            }

            if (strFile == "Internal")
            {
                // With a null assembly name, Activator searches the executing assembly. The
                // binding flags allow non-public constructors, and the null arguments select the
                // parameterless one; Unwrap turns the returned ObjectHandle into the object.
                objReturn = Activator.CreateInstance(null, obEntry.ImplementingType, false,
                  BindingFlags.Public |
                  BindingFlags.NonPublic | BindingFlags.Instance |
                  BindingFlags.CreateInstance, null, null, null, null).Unwrap();
            }
            else if (strFile != "")
            {
                // Any other non-empty AssemblyName is passed as the file to load the type from.
                objReturn = Activator.CreateInstanceFrom(strFile, obEntry.ImplementingType, false,
                  BindingFlags.Public |
                  BindingFlags.NonPublic | BindingFlags.Instance |
                  BindingFlags.CreateInstance, null, null, null, null).Unwrap();
            }
            else
            {
                // For this one component, a wrapper assembly from the same directory is loaded
                // before the component instance is created.
                if (obEntry.ComponentName.Equals("AuxDevice480"))
                {
                    Trace.WriteLine("Microkernel: Creating AuxDevice from Assembly " + GetAssemblyPath(obEntry));
                    if (Assembly.LoadFrom(GetAssemblyPath("TordeRio.Dix.AuxDevice480Wrapper.dll")) != null)
                    {
                        Trace.WriteLine("Microkernel: Loaded Assembly TordeRio.Dix.AuxDevice480Wrapper.dll");
                    }
                        
                }
                // The component file name is built by GetAssemblyPath from the component name.
                objReturn = Activator.CreateInstanceFrom(GetAssemblyPath(obEntry), obEntry.ImplementingType, false,
                  BindingFlags.Public |
                  BindingFlags.NonPublic | BindingFlags.Instance |
                  BindingFlags.CreateInstance, null, null, null, null).Unwrap();

            }


            return objReturn;
        }
        private string GetAssemblyPath(string filename)
        {
            // Joins the executing assembly's directory, with a trailing separator added by
            // DixTools, and the bare file name.
            return DixTools.AppendDirectorySeparator(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + filename;
        }
        private string GetAssemblyPath(MicrokernelConfigurationEntry obEntry)
        {
            // These two component names map to an .exe file; every other name maps to a .dll with
            // the same fixed prefix, for example component Foo gives the prefix plus "Foo.dll".
            if (obEntry.ComponentName.Equals("BMWILeanUpdater") || obEntry.ComponentName.Equals("BMWILeanUpdateTrigger"))
            {
                return GetAssemblyPath("TordeRio.Dix." + obEntry.ComponentName + ".exe");
            }
            return GetAssemblyPath("TordeRio.Dix." + obEntry.ComponentName + ".dll");
        }

        private void SetCallingApplication(Object ob, string app, MicrokernelConfigurationEntry obEntry)
        {
            IObjectCreationContext creationContext = ob as IObjectCreationContext;

            //Singelton does not support IObjectCreationContext
            if (creationContext != null)
            {
                // This check is outside the try below, so the exception reaches the caller instead
                // of only being traced.
                if (obEntry.ObjectCreationMode == DixObjectCreationMode.Singleton)
                {
                    throw new Exception("Singelton objects does not support IObjectCreationContext.");
                }

            }
            try
            {

                if (creationContext != null)
                {
                    // Exceptions raised while setting the name are traced and swallowed, so the
                    // object is still returned.
                    creationContext.CallingApplicationName = app;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

        }

        /// <summary>
        /// Reads and searches for objects in the DixMicrokernelConfiguration.xml file.
        /// </summary>
        /// <returns></returns>
        private bool Initalize()
        {
            string strPath;
            bool blReturn;

            try
            {
                // The configuration file must sit in the same directory as the executing assembly,
                // under this fixed name.
                strPath = DixTools.AppendDirectorySeparator(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
                strPath = strPath + "DixMicrokernelConfiguration.xml";

                if (File.Exists(strPath))
                {
                    if (!DixBuildSignature.CheckMicrokernelConfigurationFile(strPath))
                    {
                        return false;
                    }
                    else
                    {
                        List<MicrokernelConfigurationEntry> entryList = this.FromFile(strPath);
                        this.CheckMicrokernelConfiguration(entryList);
                        m_ComponentList = entryList;
                        // Duplicate detection needs the entry list, and CreateProxyComponents
                        // needs both it and m_ProxyList, hence this order; the file is read a
                        // second time for the proxy elements.
                        CheckDuplicatedInterfaces();
                        m_ProxyList = this.FromProxyFile(strPath);
                        CreateProxyComponents();
                    }
                }


                blReturn = true;
            }
            catch (Exception)
            {
                throw;
            }

            return blReturn;
        }

        private void CheckDuplicatedInterfaces()
        {
            // Rebuilt from scratch on every call. The hashtable records the first sighting of each
            // interface name, and each later sighting stores that entry, so the map keeps the last
            // duplicate. Example: IFoo in A, B and C maps to C, while an interface listed once is
            // absent.
            m_DuplicatedInterfaces = new Dictionary<string, MicrokernelConfigurationEntry>();
            Hashtable hash = new Hashtable();
            foreach (MicrokernelConfigurationEntry obEntry in m_ComponentList)
            {
                if (hash.ContainsKey(obEntry.ImplementedInterface))
                {
                    m_DuplicatedInterfaces[obEntry.ImplementedInterface] = obEntry;
                }
                hash[obEntry.ImplementedInterface] = obEntry.ImplementedInterface;
            }

            hash = null;
        }

        /// <summary>
        /// Checks the loaded Microkernelconfiguration.
        /// </summary>
        /// <param name="obConfig">List of Entrys</param>
        private void CheckMicrokernelConfiguration(List<MicrokernelConfigurationEntry> obConfig)
        {
            // The first unsupported interface aborts the check, and m_ComponentList is left as it
            // was.
            foreach (MicrokernelConfigurationEntry entry in obConfig)
            {
                //Check for not supported interfaces
                if (m_NotSupportedInterfaces.Contains(entry.ImplementedInterface))
                {
                    throw new Exception("Interface [" + entry.ImplementedInterface + "] not supported in MicorkernelConfig.");
                }
            }
        }

        /// <summary>
        /// Load Proxyspefications from string
        /// </summary>
        /// <param name="xmlText"></param>
        private List<MicrokernelProxyEntry> FromProxyString(string xmlText)
        {
            try
            {


                List<MicrokernelProxyEntry> entryList = new List<MicrokernelProxyEntry>();

                TextReader tr = new StringReader(xmlText);

                //Load XML Document
                XElement doc = XElement.Load(tr);

                //Get All entrys

                IEnumerable<XElement> elemnts;
                // Only direct children of the root named MicrokernelProxyEntry are read; each is
                // parsed by GetEntry and then copied into a proxy entry.
                elemnts = doc.Elements("MicrokernelProxyEntry");


                foreach (XElement el in elemnts)
                {

                    MicrokernelProxyEntry entry = new MicrokernelProxyEntry(GetEntry(el));
                    entryList.Add(entry);
                    XElement xproxys = el.Element("ProxyForComponents");
                    if (xproxys != null)
                    {
                        // Each Component child's text becomes one proxied component name.
                        foreach (XElement xproxy in xproxys.Elements("Component"))
                        {
                            entry.ProxyForComponents.Add(xproxy.Value);
                        }
                    }
                }

                tr.Close();
                tr = null;
                this.RefresEnabledComponents();

                return entryList;
            }
            catch (Exception ex)
            {
                // Parse and read failures are traced and the method returns null instead of
                // throwing.
                Trace.WriteLine(ex.ToString() + ": Microkernelfile!");
            }

            return null;
        }

        /// <summary>
        /// Load Proxyspefications from file
        /// </summary>
        /// <param name="strPath"></param>
        private List<MicrokernelProxyEntry> FromProxyFile(string strPath)
        {
            try
            {
                List<MicrokernelProxyEntry> entryList = new List<MicrokernelProxyEntry>();

                TextReader tr = new StreamReader(strPath);

                //Load XML Document
                XElement doc = XElement.Load(tr);

                //Get All entrys

                IEnumerable<XElement> elemnts;
                // Same parsing as FromProxyString, except that the XML is read from the file path.
                elemnts = doc.Elements("MicrokernelProxyEntry");


                foreach (XElement el in elemnts)
                {

                    MicrokernelProxyEntry entry = new MicrokernelProxyEntry(GetEntry(el));
                    entryList.Add(entry);
                    XElement xproxys = el.Element("ProxyForComponents");
                    if (xproxys != null)
                    {
                        foreach (XElement xproxy in xproxys.Elements("Component"))
                        {
                            entry.ProxyForComponents.Add(xproxy.Value);
                        }
                    }
                }

                tr.Close();
                tr = null;
                this.RefresEnabledComponents();

                return entryList;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString() + ": Microkernelfile!");
            }

            return null;
        }

        /// <summary>
        /// Loads Microkernelconfiguration from file.
        /// </summary>
        /// <param name="strPath"> Microkernelconfiguration file.</param>
        /// <returns></returns>
        private List<MicrokernelConfigurationEntry> FromFile(string strPath)
        {
            try
            {
                List<MicrokernelConfigurationEntry> entryList = new List<MicrokernelConfigurationEntry>();

                TextReader tr = new StreamReader(strPath);

                //Load XML Document
                XElement doc = XElement.Load(tr);

                //Get All entrys

                IEnumerable<XElement> elemnts;
                // Proxy elements are skipped here; they are read separately by the proxy loaders.
                elemnts = doc.Elements("MicrokernelConfigurationEntry");


                foreach (XElement el in elemnts)
                {

                    entryList.Add(GetEntry(el));
                }

                tr.Close();
                tr = null;
                // Strips names disabled by this parse from the enabled lists that GetEntry just
                // filled.
                this.RefresEnabledComponents();

                return entryList;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString() + ": Microkernelfile!");
            }

            return null;
        }

        /// <summary>
        /// Loads Microkernelconfiguration from string.
        /// </summary>
        /// <param name="xmlText"> Microkernelconfiguration string.</param>
        /// <returns></returns>
        private List<MicrokernelConfigurationEntry> FromString(string xmlText)
        {
            try
            {
                List<MicrokernelConfigurationEntry> entryList = new List<MicrokernelConfigurationEntry>();

                TextReader tr = new StringReader(xmlText);

                //Load XML Document
                XElement doc = XElement.Load(tr);

                //Get All entrys

                IEnumerable<XElement> elemnts;
                // Same parsing as FromFile, except that the XML comes from a string.
                elemnts = doc.Elements("MicrokernelConfigurationEntry");


                foreach (XElement el in elemnts)
                {

                    entryList.Add(GetEntry(el));
                }

                tr.Close();
                tr = null;
                this.RefresEnabledComponents();

                return entryList;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString() + ": Microkernelfile!");
            }

            return null;
        }

        /// <summary>
        /// Elements that are absent leave the entry's defaults in place: empty strings, false flags
        /// and Singleton creation mode.
        /// </summary>
        private MicrokernelConfigurationEntry GetEntry(XElement el)
        {
            MicrokernelConfigurationEntry entry = new MicrokernelConfigurationEntry();

            if (el.Element("ComponentName") != null)
            {
                entry.ComponentName = el.Element("ComponentName").Value;
            }

            XElement xdefault = el.Element("DefaultImplementation");
            bool blResult;

            if (xdefault != null)
            {

                blResult = false;
                // Boolean.TryParse accepts "true" or "false" in any case; any other text yields
                // false.
                Boolean.TryParse(xdefault.Value, out blResult);
                entry.DefaultImplementation = blResult;
            }

            XElement xApplicationStartupInitialization = el.Element("ApplicationStartupInitialization");
            bool blApplicationStartupInitialization;

            if (xApplicationStartupInitialization != null)
            {

                blApplicationStartupInitialization = false;
                Boolean.TryParse(xApplicationStartupInitialization.Value, out blApplicationStartupInitialization);
                entry.ApplicationStartupInitialization = blApplicationStartupInitialization;
            }

            XElement xeComponentEnabled = el.Element("ComponentEnabled");
            // A missing element means enabled, but an unparsable value makes TryParse write false,
            // so for example "yes" disables the component.
            bool ComponentEnabled = true;
            if (xeComponentEnabled != null)
            {

                Boolean.TryParse(xeComponentEnabled.Value, out ComponentEnabled);

            }

            if (ComponentEnabled)
            {
                // ComponentName has already been read above, so the right name is recorded; every
                // parsed element, proxies included, lands in the enabled or disabled list and in
                // the all-component list.
                m_EnabledComponentstemp.Add(entry.ComponentName);
                m_EnabledComponents.Add(entry.ComponentName);
            }
            else
            {
                m_DisabledComponents.Add(entry.ComponentName);
            }
            m_EnabledComponentAll.Add(entry.ComponentName);

            XElement xObjectCreationMode = el.Element("ObjectCreationMode");
            if (xObjectCreationMode != null)
            {
                // Parsing ignores case, so "singleton" works; an unknown name throws
                // ArgumentException, which the loaders trace before returning null.
                DixObjectCreationMode dixObjectCreationMode = (DixObjectCreationMode)System.Enum.Parse(typeof(DixObjectCreationMode), xObjectCreationMode.Value, true);
                entry.ObjectCreationMode = dixObjectCreationMode;
            }
            if (el.Element("ImplementedInterface") != null)
            {
                entry.ImplementedInterface = el.Element("ImplementedInterface").Value;
            }
            if (el.Element("ImplementingType") != null)
            {
                entry.ImplementingType = el.Element("ImplementingType").Value;
            }
            if (el.Element("AssemblyName") != null)
            {
                entry.AssemblyName = el.Element("AssemblyName").Value;
            }
            if (el.Element("Description") != null)
            {
                entry.Description = el.Element("Description").Value;
            }
            if (el.Element("DisplayName") != null)
            {
                entry.DisplayName = el.Element("DisplayName").Value;
            }
            
            XElement xcoreExtension = el.Element("CoreExtensionComponent");
            if (xcoreExtension != null)
            {

                bool blcoreExtension = false;
                Boolean.TryParse(xcoreExtension.Value, out blcoreExtension);
                entry.CoreExtensionComponent = blcoreExtension;
            }

            return entry;
        }

        /// <summary>
        /// List.Remove removes one occurrence per disabled name. Example: a name enabled by two
        /// entries and disabled by a third appears twice in the enabled list and once in the
        /// disabled list, so one copy stays and the component remains enabled.
        /// </summary>
        private void RefresEnabledComponents()
        {
            foreach (string Comp in m_DisabledComponents)
            {
                if (m_EnabledComponents.Contains(Comp))
                {
                    m_EnabledComponents.Remove(Comp);
                }
                if (m_EnabledComponentstemp.Contains(Comp))
                {
                    m_EnabledComponentstemp.Remove(Comp);
                }
            }
        }

        /// <summary>
        /// A component is left out when any proxy entry lists its name; the list is cleared first,
        /// so repeated calls do not accumulate entries.
        /// </summary>
        private void CreateProxyComponents()
        {
            m_ComponentListWithoutProxys.Clear();
            foreach (MicrokernelConfigurationEntry componentEntry in m_ComponentList)
            {
                bool blResult = false;
                foreach (MicrokernelProxyEntry proxyEntry in m_ProxyList)
                {
                    if (proxyEntry.ProxyForComponents.Contains(componentEntry.ComponentName))
                    {
                        blResult = true;
                        break;
                    }
                }
                if (!blResult)
                {
                    m_ComponentListWithoutProxys.Add(componentEntry);
                }
            }
        }
    }
}
