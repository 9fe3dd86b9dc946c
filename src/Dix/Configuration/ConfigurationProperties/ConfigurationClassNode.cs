/*
 * Holds one level of a tree that mirrors a configuration object: each node keeps the reflected
 * properties of one configuration class and child nodes for its nested configuration classes.
 * HasPropertiesToWrite answers, for a node and its whole subtree, whether anything would be
 * emitted in the given write mode. WriteNode uses that answer to skip empty subtrees, then writes
 * the root as a fixed element with component and configuration attributes and every other node as
 * an element named after the node. WriteNodeToPropertyPersister walks the same tree but hands each
 * property to the persister in the write context instead of writing XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Configuration.ConfigurationFile;

namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    /// <summary>
    /// ConfigurationClassNode is the representation child nodes and ConfigurationProperties for one
    /// ConfigurationClass.
    /// </summary>
    class ConfigurationClassNode
    {
        #region IsRootNode
        /// <summary>
        /// Set only by the constructor here; a root node writes the fixed root element with its
        /// attributes instead of an element named after Name.
        /// </summary>
        private Boolean isRootNode;
        public Boolean IsRootNode
        {
            get { return isRootNode; }
            set { isRootNode = value; }
        }
        #endregion
        #region Properties	
        /// <summary>
        /// Properties that belong directly to this class, in the order reflection added them;
        /// WriteNode emits them in this order, before any child node.
        /// </summary>
        private List<ConfigurationProperty> properties;
        internal List<ConfigurationProperty> Properties
        {
            get { return properties; }
            set { properties = value; }
        }
        #endregion
        #region Nodes		
        /// <summary>
        /// Child nodes for nested configuration classes; never null after construction, so callers
        /// can iterate without checks.
        /// </summary>
        private List<ConfigurationClassNode> nodes;
        internal List<ConfigurationClassNode> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }
        #endregion
        #region Config		
        private DixConfigurationClass config;
        public DixConfigurationClass Config
        {
            get { return config; }
            set { config = value; }
        }
        #endregion
        #region Name
        /// <summary>
        /// For the root node this is the component name written into the Component attribute; for
        /// every other node it is the field name and becomes the XML element name.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion
        #region Constructors
        public ConfigurationClassNode(string name, DixConfigurationClass config, Boolean isRootNode)
        {
            this.isRootNode = isRootNode;
            this.nodes = new List<ConfigurationClassNode>();
            this.properties = new List<ConfigurationProperty>();
            this.name = name;
            this.config = config;
        }
        #endregion
        /// <summary>
        /// Looks only at this node's own properties, not at child nodes; returns true at the first
        /// property that differs from its default, and false for a node with no properties.
        /// </summary>
        public bool HasChangedProperties()
        {
            foreach (ConfigurationProperty p in this.Properties)
            {
                if (p.IsDifferentToDefaultValue())
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Walks the subtree depth first and stops at the first property that ShouldBeWritten
        /// accepts. In All and Settings modes it answers true at once for every node, so even empty
        /// nodes are written then. Example: in Changes mode a node with no changed property of its
        /// own but one child holding a changed property returns true through the recursive call.
        /// </summary>
        public bool HasPropertiesToWrite(ConfigurationWriteContext writeContext)
        {
            if ((writeContext.WriteMode == ConfigurationPropertyWriteMode.All)
                || (writeContext.WriteMode == ConfigurationPropertyWriteMode.Settings))
                return true;
            // if configurationsystem is release, ignore debug folder
            if (writeContext.Configuration.IsReleaseConfiguration() &&
                ("debug" == this.name.ToLower()))
                return false;

            foreach (ConfigurationProperty property in this.Properties)
            {
                if (property.ShouldBeWritten(writeContext))
                    return true;
            }
            // Children are asked only when none of this node's own properties qualifies.
            foreach (ConfigurationClassNode node in this.Nodes)
            {
                if (node.HasPropertiesToWrite(writeContext))
                    return true;
            }
            return false;
        }
        public void WriteNode(XmlTextWriter wr, ConfigurationWriteContext writeContext)
        {
            // Returning here also skips every child, which is correct because HasPropertiesToWrite
            // already covered the whole subtree.
            if (this.HasPropertiesToWrite(writeContext) == false)
                return;
            if (this.IsRootNode)
            {
                wr.WriteStartElement(DixConfiguration.DixConfigurationRootElement);
                wr.WriteAttributeString("Component", this.Name);
                wr.WriteAttributeString("Configuration",writeContext.Configuration.DisplayName);
                wr.WriteAttributeString("ConfigurationId",writeContext.Configuration.ConfigurationId.ToString());
                // The attribute is left out for the Default system so such files carry no system marker.
                if(writeContext.Configuration.ConfigurationSystem!=DixConfigurationSystem.Default)
                    wr.WriteAttributeString("ConfigurationSystem",writeContext.Configuration.ConfigurationSystem.ToString());
                // Marks files written in Settings mode, where ShouldBeWritten lets only
                // setting-kind properties through.
                if(writeContext.WriteMode==ConfigurationPropertyWriteMode.Settings)
                    wr.WriteAttributeString("Settings","true");
            }
            else
                wr.WriteStartElement(this.Name);
            // Each property applies ShouldBeWritten again, so only qualifying properties produce
            // elements even though the node itself is written.
            foreach (ConfigurationProperty property in Properties)
            {
                property.ToXmlWriter(wr, writeContext);
            }
            foreach (ConfigurationClassNode node in this.Nodes)
            {
                node.WriteNode(wr, writeContext);
            }
            // Closes whichever element was opened above, root or named, after all child elements
            // are nested inside it.
            wr.WriteEndElement();
        }
        /// <summary>
        /// Unlike WriteNode, no HasPropertiesToWrite check is made per node; each property filters
        /// itself. componentName is only passed down to the children.
        /// </summary>
        public void WriteNodeToPropertyPersister(String componentName, ConfigurationWriteContext writeContext)
        {
            foreach (ConfigurationProperty property in Properties)
            {
                property.WriteToPropertyPersister(writeContext);
            }
            foreach (ConfigurationClassNode node in this.Nodes)
            {
                node.WriteNodeToPropertyPersister(componentName, writeContext);
            }
            // Runs after the node's subtree has been written, so children clean up before their
            // parent and the root's call comes last.
            writeContext.PersisterContext.Cleanup();
        }
    }
}
