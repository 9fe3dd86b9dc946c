/*
 * Static entry point to the microkernel. It forwards configuration and component enabling to the
 * internal factory, and manages remoting through shared static flags. StartRemotingServer and
 * StartRemotingClient only record what is wanted. SetRemotingSynchronizationContext then starts
 * the proxy server or client obtained through DixGlobalObject and sets RemotingEnabled.
 * DixObjectFactory.CreateRemoteObject reads that flag to choose between remote and local creation,
 * and StopRemoting stops whatever was started and clears it. GetRemoteApplicationName and
 * WriteWsdlInformation are standalone WCF helpers.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Schema;
using System.ComponentModel;
using System.ServiceModel.Description;
using System.IO;
using TordeRio.Dix.Core.Interfaces.Server;
using TordeRio.Dix.Core.Interfaces.Client;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Microkernel
{
    [ComVisible(false)]
    public class DixMicrokernel 
    {
        /// <summary>
        /// Defaults to true; this class only stores the setting.
        /// </summary>
        private static bool readMicrokernelConfigurationFile = true;        
        public static void AddConfiguration(String xmlString)
        {
            DixObjectFactoryIntern.Factory.AddConfiguration(xmlString);
        }

		public static void AddDixSystemConfiguration()
		{
			// Loads the system configuration XML that is embedded as a resource in this assembly.
			AddConfiguration(Properties.Resources.DixSystemMicrokernelConfiguration);
		}

        public static bool ReadMicrokernelConfigurationFile
        {
            get { return DixMicrokernel.readMicrokernelConfigurationFile; }
            set { DixMicrokernel.readMicrokernelConfigurationFile = value; }
        }

        // remoting
        private static bool remotingEnabled = false;
        private static bool startRemotingServer = false;
        private static bool startWithHttp = false;
        private static String clientapplicationName = "";
        private static IDixCoreInterfacesProxyServer proxyserver = null;
        private static IDixCoreInterfacesProxyClient proxyclient = null;

        public static bool RemotingEnabled
        {
            get { return remotingEnabled; }
        }

        /// <summary>
        /// Only flags the request; the server is started in SetRemotingSynchronizationContext.
        /// </summary>
        public static void StartRemotingServer()
        {
            startRemotingServer = true;
        }

        public static void StartRemotingServer(bool bWithHttp)
        {
            startWithHttp = bWithHttp;
            startRemotingServer = true;
        }

        public static void StartRemotingClient(String applicationName)
        {
            // Only the empty string is rejected. The name is stored and used when
            // SetRemotingSynchronizationContext starts the client.
            if (applicationName == "")
            {
                throw new Exception("ApplicationName can not be empty.");
            }
            clientapplicationName = applicationName;
        }

        public static String GetRemoteApplicationName(OperationContext obContext)
        {
            String applicationName = "";
            if (obContext != null)
            {
                if (obContext.IncomingMessageProperties.Via != null)
                {
                    applicationName = obContext.IncomingMessageProperties.Via.Fragment.Replace("#", "");
                    if (applicationName.Equals(""))
                    {
                        applicationName = obContext.IncomingMessageProperties.Via.Query.Replace("?", "");
                    }
                }
            }
            return applicationName;
        }

        public static void EnableAllComponents()
        {
            DixObjectFactoryIntern.Factory.EnableAllComponents();
        }

        public static void SetEnabledComponents(List<string> components)
        {
            DixObjectFactoryIntern.Factory.SetEnabledComponents(components);
        }

		public static bool IsComponentEnabled(string component)
		{
			return DixObjectFactoryIntern.Factory.IsComponentEnabled(component);
		}

        public static void SetHttpChannelSecurity()
        {
            // Any exception, such as one from no implementation being created, is traced and
            // swallowed.
            try
            {
                IDixCoreInterfacesInstallation installation = DixGlobalObject<IDixCoreInterfacesInstallation>.Instance;
                installation.SetChannelSecurity();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        public static void WriteWsdlInformation(ServiceHost host, String strPath)
        {
            try
            {
                WsdlExporter exporter = new WsdlExporter();
                foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                {
                    exporter.ExportEndpoint(endpoint);
                }

                MetadataSet wsdl = null;

                // Metadata is written only when exporting all endpoints raised no errors.
                if (exporter.Errors.Count == 0)
                {
                    wsdl = exporter.GetGeneratedMetadata();
                }

                if (wsdl != null)
                {
                    for (int iLoopIndex = 0, iLoopMax = exporter.GeneratedWsdlDocuments.Count; iLoopIndex < iLoopMax; iLoopIndex++)
                    {
                        if (exporter.GeneratedWsdlDocuments[iLoopIndex].Name != null &&
                            exporter.GeneratedWsdlDocuments[iLoopIndex].Name != "")
                        {
                            // strPath is concatenated directly, so it must end with a separator.
                            // Every named WSDL document is written to the same
                            // ConfigurationName.wsdl file, so a later document replaces an earlier
                            // one.
                            exporter.GeneratedWsdlDocuments[iLoopIndex].Write(strPath +
                                    host.Description.ConfigurationName + ".wsdl");
                        }
                    }

                    int iCounter = 0;
                    foreach (XmlSchema schemaDocument in exporter.GeneratedXmlSchemas.Schemas())
                    {
                        // Schemas are numbered in enumeration order, for example MyService0.xsd,
                        // MyService1.xsd.
                        using (StreamWriter stream = File.CreateText(strPath +
                            host.Description.ConfigurationName + iCounter.ToString() + ".xsd"))
                        {
                            schemaDocument.Write(stream);
                        }
                        iCounter++;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }


        public static void SetRemotingSynchronizationContext(ISynchronizeInvoke context)
        {
            // Requesting both server and client throws before anything starts, and outside the
            // try, so the caller sees the exception.
            if (startRemotingServer && !"".Equals(clientapplicationName))
            {
                throw (new Exception("You can not start the RemotingServer and RemotingClient at the same time."));
            }
            try
            {
                // The null checks make repeated calls start each proxy at most once.
                // RemotingEnabled turns true only after a start returns without throwing; a failed
                // start is traced and leaves the flag as it was.
                if (startRemotingServer && proxyserver == null)
                {
                    proxyserver = DixGlobalObject<IDixCoreInterfacesProxyServer>.Instance;
                    proxyserver.StartProxyServer(startWithHttp);
                    remotingEnabled = true;
                }
                if (proxyclient == null && !"".Equals(clientapplicationName))
                {
                    proxyclient = DixGlobalObject<IDixCoreInterfacesProxyClient>.Instance;

                    proxyclient.StartProxyClient(clientapplicationName);
                    remotingEnabled = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        public static void StopRemoting()
        {
            // The proxy references are kept after stopping, so a later
            // SetRemotingSynchronizationContext does not start them again.
            if (proxyserver != null)
            {
                proxyserver.StopProxyServer();
            }
            if (proxyclient != null)
            {
                proxyclient.StopProxyClient();
            }
            remotingEnabled = false;
        }
    }
}
