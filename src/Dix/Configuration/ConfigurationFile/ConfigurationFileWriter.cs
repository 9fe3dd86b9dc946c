using System;
using System.IO;
using System.Text;
using System.Xml;
using TordeRio.Dix.Configuration.ConfigurationProperties;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.Configuration.ConfigurationFile
{
    /// <summary>
    /// Writes a configuration class tree as configuration XML.
    /// </summary>
    class ConfigurationFileWriter
    {
        private ConfigurationClassNode rootNode;

        public ConfigurationFileWriter(ConfigurationClassNode rootNode)
        {
            this.rootNode = rootNode;
        }

        private void Write(XmlTextWriter wr, ConfigurationWriteContext writeContext)
        {
            wr.Formatting = Formatting.Indented;
            wr.WriteStartDocument();
            rootNode.WriteNode(wr, writeContext);
            wr.WriteEndDocument();
            wr.Flush();
        }

        public string ToXmlString(ConfigurationWriteContext writeContext)
        {
            StringWriter text = new StringWriter();
            if (rootNode.HasPropertiesToWrite(writeContext))
                Write(new XmlTextWriter(text), writeContext);
            return text.ToString();
        }

        /// <summary>
        /// Writes the file and returns its path. With nothing to write no file is written and an
        /// existing one is deleted, so values set back to their baseline are not read again.
        /// </summary>
        public string ToXmlFile(string file, ConfigurationWriteContext writeContext, out bool fileWritten)
        {
            fileWritten = false;
            if (!rootNode.HasPropertiesToWrite(writeContext))
            {
                DixFile.Delete(file);
                return file;
            }
            DixDirectory.Create(Path.GetDirectoryName(file));
            using (XmlTextWriter wr = new XmlTextWriter(file, Encoding.UTF8))
                Write(wr, writeContext);
            fileWritten = true;
            return file;
        }
    }
}
