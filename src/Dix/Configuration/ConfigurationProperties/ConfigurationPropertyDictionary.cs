/*
 * Reflects over a root configuration object and the configuration objects in its public fields and
 * builds two structures from them: a flat dictionary from separator-joined key to
 * ConfigurationProperty, and a tree of ConfigurationClassNode objects. Ordinary properties appear
 * in both as the same instances, while image properties live only in the tree.
 * ReflectRootConfigClass has to run first, since the other members read the dictionary or root
 * node it fills. After that, values can be reset to default or MDS values, all entries traced
 * sorted by kind and key, or the tree handed to the persister.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TordeRio.Dix.Configuration.ConfigurationFile;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using TordeRio.Dix.Interfaces;
using TordeRio.Dix.Configuration.Images;

namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    /// <summary>
    /// This is a class container, which scans the DixConfigurationClass
    /// and builds a properties-list (key/value pair), which has a tree
    /// structure to represent configuration files.
    /// So the <b>Properties="DLeft-Width"</b> attribute can be mapped to its configuration
    /// item via <b>"DLeft/Width"</b> in a <c>Dictionary (class ConfigurationPropertyDictionary).</c>
    /// </summary>
    class ConfigurationPropertyDictionary : Dictionary<String, ConfigurationProperty>
    {
        #region fields
        /// <summary>
        /// Created anew over the new root node on each ReflectRootConfigClass call; null before the
        /// first call.
        /// </summary>
        public ConfigurationFileWriter Serializer;
        #region Key Path
        /// <summary>
        /// Static and writable, so a change affects key building, image key formatting and full
        /// names everywhere, while keys already built keep the old separator.
        /// </summary>
        public static char ClassSeparator = '/';
        #endregion
        #region RootConfigClass
        private DixConfigurationClass rootConfigClass;
        public DixConfigurationClass RootConfigClass
        {
            get { return rootConfigClass; }
            set { rootConfigClass = value; }
        }
        #endregion
        #region ComponentName
        private String componentName;
        public String ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }
        #endregion
        #region RootNode
        /// <summary>
        /// Null until ReflectRootConfigClass runs; RootNode has no setter, so only that method
        /// replaces it.
        /// </summary>
        private ConfigurationClassNode rootNode;
        internal ConfigurationClassNode RootNode
        {
            get { return rootNode; }
        }
        #endregion
        #endregion
        #region methods
        #region convinience
        /// <summary>
        /// returns true, if the configuration class has any properties from global settings.
        /// </summary>
        /// <returns></returns>
        private Boolean hasGlobalSettings=false;
        /// <summary>
        /// Reflects only the last ReflectRootConfigClass call, which resets the flag before
        /// scanning.
        /// </summary>
        public Boolean HasGlobalSettings ()
        {
            return hasGlobalSettings;
        }
        #endregion
        /// <summary>
        /// The dictionary and the flag are cleared before the scan, so a second call keeps no stale
        /// keys and does not hit duplicate keys from the first run. The root gets an empty full
        /// name and an empty key prefix, so its own properties get bare keys such as Width.
        /// </summary>
        internal void ReflectRootConfigClass(string componentName, DixRootConfigurationClass rootConfig)
        {
            this.hasGlobalSettings = false;
            this.Clear();
            this.componentName = componentName;
            this.rootConfigClass = rootConfig;
            rootConfigClass.SetFullName("");
            rootNode = new ConfigurationClassNode(componentName, rootConfig, true);
            this.ReflectConfigClass("", rootNode, rootConfig, rootConfig);
            Serializer = new ConfigurationFileWriter(rootNode);
        }
        /// <summary>
        /// True only when typ is exactly DixConfigurationClass. Callers pass the base type of a
        /// field's type, so only classes that derive directly from it count as nested configuration
        /// classes.
        /// </summary>
        private bool IsChildClass(Type typ)
        {
            Type declaredBaseType = typeof(DixConfigurationClass);
            return typ.Equals(declaredBaseType);
        }
        /// <summary>
        /// Only ICloneable values get a new instance; e.g. a string[] gets a shallow copy, while a
        /// List&lt;string&gt;, which is not ICloneable, comes back as the same instance.
        /// </summary>
        private object Clone(object xo)
        {
            ICloneable cl = xo as ICloneable;
            if (cl == null)
                return xo;
            return cl.Clone();
        }
        
        /// <summary>
        /// Each call fills node from one configuration object, then recurses into that object's
        /// configuration-class fields with the field name added to the prefix. Example: root field
        /// DLeft with property Width yields key DLeft/Width and full name DLeft, and a field Inner
        /// inside it yields keys DLeft/Inner/... and full name DLeft.Inner.
        /// </summary>
        private void ReflectConfigClass(string namePrefix, ConfigurationClassNode node, DixConfigurationClass config, DixRootConfigurationClass rootConfig)
        {
            config.rootConfig = rootConfig;
            if (config != rootConfig)
                config.SetFullName(namePrefix.Replace(ClassSeparator, '.'));
            // The separator is added only to a non-empty prefix, so root properties get keys
            // without a leading slash.
            if (namePrefix.Length != 0) 
                namePrefix += ClassSeparator;
            Type childType = config.GetType();
       
            PropertyInfo[] properties = childType.GetProperties();
            foreach (PropertyInfo prop in properties)
            {
                // for image types compute a configurationspecific name
                if (ConfigurationImageTypes.IsImageType(prop.PropertyType))
                {
                    // Image properties go into the tree only, not into the dictionary, so reset,
                    // trace and mixing never touch them. They have no default and are added even
                    // when they are not writable.
                    ConfigurationProperty imageProperty = new ConfigurationProperty()
                    {
                        Info = prop,
                        Name = prop.Name,
                        Key = namePrefix + prop.Name,
                        DefaultValue = null,
                        ParentObject = config,
                        PropertyKind = ConfigurationPropertyKind.Configuration
                    };
                    node.Properties.Add(imageProperty);
                }
                else if (prop.CanWrite)
                {
                    // catch errors in particular get property
                    try
                    {
                        // A property whose getter returns null is skipped entirely, so it gets no
                        // default and is never mixed or written; a getter that throws is only
                        // traced.
                        object o = prop.GetValue(config, null);
                        if (o == null)
                            continue;
                        ConfigurationProperty configurationProperty = new ConfigurationProperty()
                        {
                            Info = prop,
                            Name = prop.Name,
                            Key = namePrefix + prop.Name,
                            DefaultValue = Clone(o),
                            ParentObject = config,
                            PropertyKind = ConfigurationPropertyKind.Configuration
                        };
                        // look for configuration settings or global settings
                        object[] attributes = prop.GetCustomAttributes(typeof(DixSettingAttribute), false);
                        // The global-setting attribute is checked second, so it overrides the
                        // setting kind when both attributes are present.
                        if (attributes.Length != 0)
                        {
                            configurationProperty.PropertyKind = ConfigurationPropertyKind.Setting;
                        }
                        attributes = prop.GetCustomAttributes(typeof(DixGlobalSettingAttribute), false);
                        if (attributes.Length != 0)
                        {
                            this.hasGlobalSettings=true;
                            configurationProperty.PropertyKind = ConfigurationPropertyKind.GlobalSetting;
                            DixGlobalSettingAttribute gs = attributes[0] as DixGlobalSettingAttribute;
                            configurationProperty.MappedComponentName = gs.MapToComponent;
                        }

                        // Add throws on a duplicate key. The catch below traces that, and because
                        // the throw comes first, the property is then left out of the node as
                        // well.
                        this.Add(configurationProperty.Key, configurationProperty);
                        node.Properties.Add(configurationProperty);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("ERROR in ConfigurationPropertyDictionary.ReflectConfigClass of: " + childType.ToString(), "DixConfig");
                        Trace.WriteLine(e.Message, "DixConfig");
                    }
                }
            }
            // GetFields without binding flags returns only public fields, so only public fields
            // can hold nested configuration classes.
            FieldInfo[] fieldInfoArray = childType.GetFields();
            foreach (FieldInfo fieldInfo in fieldInfoArray)
            {
                Type fieldType = fieldInfo.FieldType;
                // ignore rootConfig field
                if (fieldType == typeof(DixRootConfigurationClass))
                    continue;
                if (this.IsChildClass(fieldType.BaseType))
                {
                    // The child node refers to the same object instance as the field, so writes
                    // through its properties change the parent's child object.
                    DixConfigurationClass cChild = (DixConfigurationClass)fieldInfo.GetValue(config);
                    ConfigurationClassNode childNode = new ConfigurationClassNode(fieldInfo.Name, cChild, false);
                    node.Nodes.Add(childNode);
                    ReflectConfigClass(namePrefix + fieldInfo.Name, childNode, cChild, rootConfig);
                }
            }
        }
        /// <summary>
        /// Nulls sort first; otherwise properties sort by the numeric value of their kind and then
        /// by key with String.CompareTo, e.g. two Configuration properties A and DLeft/Width sort
        /// as A, DLeft/Width.
        /// </summary>
        private static int CompareProperiesByType(ConfigurationProperty x, ConfigurationProperty y)
        {
            if (x == null)
            {
                if (y == null)
                    return 0;                   // both null
                else
                    return -1;                  // x is null, not y
            }
            else  // x != null
            {
                if (y == null)
                    return 1;                   // not x, y is null
            }
            int compare = x.GetPropertyKindAsInt().CompareTo(y.GetPropertyKindAsInt());
            if (compare == 0)
                compare = x.Key.CompareTo(y.Key);

            return compare;
        }
        /// <summary>
        /// The properties are copied into a list and sorted, because a Dictionary has no defined
        /// order. A header is emitted each time the kind changes, and every line goes both to Trace
        /// and into the returned string.
        /// </summary>
        public String TraceConfigurationProperties()
        {
            string l = "";
            //sort properties by Type, Key
            List<ConfigurationProperty> propertyValues = new List<ConfigurationProperty>();

            foreach (string key in this.Keys)
            {
                propertyValues.Add(this[key]);
            }
            propertyValues.Sort(CompareProperiesByType);

            // Starts at -1 so the first property prints a header unless its kind has the numeric
            // value -1.
            int lastType = -1;

            Trace.WriteLine("Component: "+this.componentName, "DixConfiguration");
            
            foreach (ConfigurationProperty property in propertyValues)
            {
                string header;
                if (property.GetPropertyKindAsInt() != lastType)
                {
                    // insert header
                    lastType = property.GetPropertyKindAsInt();
                    header = "";
                    if (property.PropertyKind == ConfigurationPropertyKind.Setting)
                        header = "************* Settings      **************";
                    else if (property.PropertyKind == ConfigurationPropertyKind.GlobalSetting)
                        header = "************* GlobalSettings  ************";
                    else
                        header = "************* Configuration **************";
                    Trace.WriteLine(header, "DixConfiguration");
                    l = l + "\r\n" + header+"\r\n";
                }
                string row = String.Format("{0,-20} {1,-20} '{2}' DefaultValue='{3}'", property.Key, property.Name, property.Value.ToString(), property.DefaultValue.ToString());
                Trace.WriteLine(row, "DixConfiguration");
                l = l + row+"\r\n";
            }
            return l;
        }
        #region WriteableRoots
        /// <summary>
        /// In All mode it answers true without asking the tree; otherwise it leaves the decision to
        /// the root node.
        /// </summary>
        private bool HasPropertiesToWrite(ConfigurationWriteContext writeContext)
        {
            if(writeContext.WriteMode==ConfigurationPropertyWriteMode.All)
                return true;

            return this.rootNode.HasPropertiesToWrite(writeContext);
        }
        #endregion
        #region ResetToDefaults
        /// <summary>
        /// ResetToDefaultValues resets the properties to hard coded default values.
        /// </summary>
        public void ResetToDefaultValues()
        {
            // key and value pair
            foreach (string key in this.Keys)
            {
                // clean up all entries
                ConfigurationProperty property = this[key];
                // The assignment goes through WriteToProperty, so a read-only property, or one
                // that currently holds null, keeps its value. Cloneable defaults are copied, so
                // later edits to the live value leave DefaultValue untouched.
                property.Value = Clone(property.DefaultValue);
            }
        }

        /// <summary>
        /// with switch between none mds and mds installation
        /// </summary>
        public void ClearValues()
        {
            // key and value pair
            foreach (string key in this.Keys)
            {
                // clean up all entries
                ConfigurationProperty property = this[key];
                // Prefers the MDS value, which the mixer fills only for systems other than
                // Default, and otherwise falls back to the default.
                if(property.MdsValue!=null)
                    property.Value = Clone(property.MdsValue);
                else
                    property.Value = Clone(property.DefaultValue);
            }
        }
        #endregion
        /// <summary>
        /// The whole tree is checked once before anything is written; below that, each property
        /// filters itself and each node runs its own persister cleanup.
        /// </summary>
        public void WriteToPropertyPersister(ConfigurationWriteContext writeContext)
        {
            if (this.rootNode.HasPropertiesToWrite(writeContext) == false)
                return;
            this.rootNode.WriteNodeToPropertyPersister(this.ComponentName,writeContext);
        }
        #endregion
    }
}
