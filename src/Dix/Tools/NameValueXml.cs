/*
 * Reads named child elements of an XML configuration file. NameValueXml loads the file's root
 * element, and each NameValueXmlNode wraps one element, handing out child nodes and child text
 * values by element name. Both lookups cache their result per name, including misses. Repeated
 * calls therefore return the same node object or text without searching the XML again.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NameValueXmlNode {
        internal XElement node = null;

        private Dictionary<string, NameValueXmlNode> childNodes = new Dictionary<string, NameValueXmlNode>();
        private Dictionary<string, string> childValues = new Dictionary<string, string>();


        /// <summary>
        /// A missing child is cached as null, so later calls for that name also return null.
        /// </summary>
        public NameValueXmlNode GetNameValueNode(string name) {
            if (node == null)
                return null;

            if (childNodes.ContainsKey(name))
                return childNodes[name];

            XElement childNode = node.Element(name);
            NameValueXmlNode nameValueXmlNode = null;
            if (childNode != null) {
                nameValueXmlNode = new NameValueXmlNode();
                nameValueXmlNode.node = childNode;
            }
            childNodes.Add(name, nameValueXmlNode);
            return nameValueXmlNode;
        }


        /// <summary>
        /// When the element exists but does not parse, TryParse overwrites val with false, and the
        /// int version likewise sets 0. Only a missing element leaves the caller's value unchanged.
        /// </summary>
        public bool GetBoolValue(string name, ref bool val) {
            string valStr = null;
            if (!GetStringValue(name, ref valStr))
                return false;
            return Boolean.TryParse(valStr, out val);
        }

        public bool GetDoubleValue(string name, ref double val) {
            string valStr = null;
            if (!GetStringValue(name, ref valStr))
                return false;
            return DixConvert.TryParseDouble(valStr, out val);
        }

        public bool GetIntValue(string name, ref int val) {
            string valStr = null;
            if (!GetStringValue(name, ref valStr))
                return false;
            return Int32.TryParse(valStr, out val);
        }

        /// <summary>
        /// When the element is missing, val is left as passed, so callers can preset a default.
        /// XElement.Value is the concatenated text of the element and its descendants.
        /// </summary>
        public bool GetStringValue(string name, ref string val) {
            if (childValues.ContainsKey(name)) {
                string value = childValues[name];
                if (value == null)
                    return false;
                val = value;
                return true;
            }
            XElement childNode = node.Element(name);
            string cVal = null;
            if (childNode != null) {
                cVal = childNode.Value;
            }
            childValues.Add(name, cVal);
            if (cVal == null) {
                return false;
            }
            val = cVal;
            return true;
        }
    }

    /// <summary>
    /// <para>
    /// Class holds and retrieves from XML configuration file.
    /// </para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NameValueXml : NameValueXmlNode {
        public NameValueXml(string file) {
            node = XElement.Load(file);
        }
    }


}
