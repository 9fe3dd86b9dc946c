/*
 * Keeps one component's configuration properties in a property dictionary and moves them between
 * that dictionary, XML configuration files and a property persister that holds settings.
 * SetComponentConfiguration must run first, because it stores the root configuration class and
 * builds the dictionary that every other method uses. Reading collects node dictionaries from
 * configuration files and, when asked, from the persister, and a ConfigurationPropertyMixer merges
 * them into the properties. Writing goes through the dictionary's serializer for XML files, or
 * through the persister for settings. Read failures are traced and swallowed unless the file
 * reader flagged that an exception should be raised.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Runtime;
using TordeRio.Dix.Configuration.ConfigurationFile;
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Configuration.Serialization.DataContractSerializer;
using TordeRio.Dix.Common;
using TordeRio.Dix.Interfaces;
using System.IO.Ports;
using System.IO;


namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
	internal class DixComponentConfiguration
  {
    /// <summary>
    /// When true, the whole property dictionary is dumped to the trace after each load, reset or
    /// clear; while it is false those dumps are skipped.
    /// </summary>
    private bool TraceEnabled = false; // no more trace from 20.3.25

		// Property dictionary containing properties of the root class and samples from branch classes
		private ConfigurationPropertyDictionary Properties = null;
        /// <summary>
        /// Supplies the component name, application name and settings directory used for file names
        /// and for the persister key.
        /// </summary>
        IDixComponentConfigurationContext component = null;
        /// <summary>
        /// Set by SetComponentConfiguration; its ConfigurationFileCatalogEnabled flag is passed to
        /// every DixConfigurationFile created here, and it is attached to the read and write
        /// contexts.
        /// </summary>
        DixRootConfigurationClass RootConfigurationClass = null;

        internal bool HasGlobalSettings ()
        {
				return Properties.HasGlobalSettings ();
        }

        /// <summary>
        /// Only reports the component name to the global configuration manager; this instance's
        /// properties are not changed.
        /// </summary>
        internal void FireGlobalSettingsChanged (string componentName)
        {
				DIX.ConfigurationManager.GlobalSettingsChanged (componentName);
        }

        #region configuration file handling
        internal string GetConfigurationXmlFileName (IDixConfiguration configuration)
        {
				return ConfigurationFile.DixConfigurationFile.GetConfigurationXmlFileName (component, configuration);
        }

        /// <summary>
        /// The directory is joined without adding a separator, so a SettingsDirectory of "C:\Cfg\"
        /// and a ComponentName of "Pump" give "C:\Cfg\Pump.Settings.xml"; it must therefore end
        /// with a separator.
        /// </summary>
        internal string GetSettingsXmlFileName ()
        {
            return component.SettingsDirectory +
                   component.ComponentName + ".Settings.xml";
        }
			#endregion

			#region Confuguration management
			public DixComponentConfiguration (IDixComponentConfigurationContext component)
			{
				this.component = component;
			}

			/// <summary>
			/// Each call builds a new dictionary, so values loaded or set earlier are discarded.
			/// </summary>
			public void SetComponentConfiguration (DixRootConfigurationClass config)
			{
				RootConfigurationClass = config;
				Properties = new ConfigurationPropertyDictionary ();

				Properties.ReflectRootConfigClass (component.ComponentName, config);

				if (TraceEnabled)
				{
					Properties.TraceConfigurationProperties ();
				}
			}

			/// <summary>
			/// Produces the XML text only; no file is written.
			/// </summary>
			public string ToXmlString (ConfigurationWriteContext writeContext)
			{
				return Properties.Serializer.ToXmlString (writeContext);
			}

			public string WriteConfiguration (ConfigurationWriteContext writeContext, out bool fileWritten)
			{
				// Neue Konfigurationshandhabung :
				// Configuration DB :
				//    Configuration   : "ConfigurationAddon.Configuration.Description.xml"
				// Configuration File :		
				//    Configuration   : "ConfigurationAddon.Configuration.xml"
				// Settings File :
				//    Settings        : "ConfigurationAddon.Settings.xml"
				//
				//    "ConfigurationAddon.Configuration.Description.xml"

				string file = GetConfigurationXmlFileName (writeContext.Configuration);
				// The target file is named after writeContext.Configuration, so the same values
				// can be written under another configuration's name.
				return Properties.Serializer.ToXmlFile (file, writeContext, out fileWritten);
			}

			/// <summary>
			/// Replaces the current values with those of the configuration in writeContext, then
			/// saves them as the current configuration's file and returns that file's path.
			/// </summary>
			public string OverwriteCurrentConfigurationWith (ConfigurationWriteContext writeContext, out bool fileWritten)
			{
				// read new Configuration from writeContext
				bool generateException = false;
				// Checked before anything is changed, so a rejected copy leaves the properties
				// untouched.
				if (writeContext.Configuration.IsDeveloperConfiguration ())
				{
					throw new Exception ("Cannot use Developer configuration as source for a copy operation");
				}
				fileWritten = false;
				// Computed before the try block so that the catch block can still return the
				// target path.
				string copyto = GetConfigurationXmlFileName (DIX.ConfigurationManager.CurrentConfiguration);

				try
				{
					// A Default source starts from default values, so entries missing from the
					// file keep their defaults; any other source starts from cleared values, so
					// only what the file provides is set.
					if (writeContext.Configuration.ConfigurationSystem == DixConfigurationSystem.Default)
					{
						Properties.ResetToDefaultValues ();
					}
					else
					{
						Properties.ClearValues ();
					}

					// then read configuration of writeContext and merge
					var configurationFile = new ConfigurationFile.DixConfigurationFile (component, 
																											writeContext.Configuration,
																											RootConfigurationClass.ConfigurationFileCatalogEnabled);
					string copyfrom = configurationFile.GetConfigurationFileName (writeContext.Configuration);

					ConfigurationFileNodeDictionary fileDictionary = configurationFile.ReadConfigurationFile (out generateException);

					// A null dictionary means the source could not be read; the reset or cleared
					// values are then still written to the target.
					if (fileDictionary != null)
					{
						Trace.WriteLine (
							String.Format ("OverwriteCurrentConfigurationWith: {0} {1} from: {2} to: {3}", 
							component.ComponentName, writeContext.Configuration.DisplayName,
							copyfrom, copyto), "DixConfig");

						// With no settings dictionary, only values from the source file are mixed
						// in.
						new ConfigurationPropertyMixer () { PropertyDictionary = Properties,
																								ConfigurationFileDictionary = fileDictionary,
																								SettingsDictionary = null
						}.MixProperties ();
					}
					else
					{
						Trace.WriteLine (
						String.Format ("OverwriteCurrentConfigurationWith: {0} {1} Defaultparameters are used",
						component.ComponentName, writeContext.Configuration.DisplayName), "DixConfig");
						if (File.Exists (copyfrom))
						{
							Trace.WriteLine (
							String.Format ("    WARNING: Defaultparameters are used but Configuration source file exists: {0}", copyfrom), "DixConfig");
						}
				}
					// This changes the caller's context so that the serializer writes the values
					// as the current configuration.
					writeContext.Configuration = DIX.ConfigurationManager.CurrentConfiguration;

					string file = Properties.Serializer.ToXmlFile (copyto, writeContext, out fileWritten);

					if (TraceEnabled)
					{
						Properties.TraceConfigurationProperties ();
					}
					return file;

				}
				catch (Exception e)
				{
					Trace.WriteLine (e.Message + e.StackTrace + "\n" + "Could not read configuration of component: " + component.ComponentName + "\n" + "using default configuration", "DixConfig");
					// The flag is set only by ReadConfigurationFile, so failures before that read,
					// or with the flag false, are swallowed and the target path is returned.
					if (generateException)
					{
						throw;
					}
					return copyto;
				}
		}

			public string WriteConfiguration (ConfigurationWriteContext writeContext, string file,out bool fileWritten)
			{
				return Properties.Serializer.ToXmlFile (file, writeContext, out fileWritten);
			}

			/// <summary>
			/// Settings mode makes the dictionary write only settings, into a persister keyed by
			/// application and component name; the returned string is always empty.
			/// </summary>
			public string WriteSettings ()
			{
				ConfigurationWriteContext writeContext = new ConfigurationWriteContext ();

				writeContext.WriteMode = ConfigurationPropertyWriteMode.Settings;

				writeContext.Configuration = DixConfiguration.CurrentConfiguration;
				writeContext.RootConfigurationClass = RootConfigurationClass;
				writeContext.PersisterContext = PropertyPersisterContext.CreatePropertyPersister (component.ApplicationName, component.ComponentName);

				Properties.WriteToPropertyPersister (writeContext);
				return "";
			}

			/// <summary>
			/// Only properties marked as settings are updated: a name the persister lacks gets its
			/// default value, a null entry leaves the value unchanged, and any other entry replaces
			/// it. If a failure occurs, properties handled before it keep their new values.
			/// </summary>
			public void ReadSettings ()
			{
				try
				{
					ConfigurationReadContext rd = new ConfigurationReadContext ();

					rd.Configuration = DixConfiguration.CurrentConfiguration;
					rd.RootConfigurationClass = RootConfigurationClass;
					rd.PersisterContext = PropertyPersisterContext.CreatePropertyPersister (component.ApplicationName, component.ComponentName);

					ConfigurationFileNodeDictionary settings_nodes_from_Persister = new ConfigurationFileNodeDictionary ();
					settings_nodes_from_Persister.ReadFromPropertyPersister (Properties, rd);

					// nur Settings lesen
					foreach (string propname in Properties.Keys)
					{
						ConfigurationProperty prop = Properties[propname];

						if (prop.IsSetting ())
						{
							// ist dieses Settings-Property nicht ganz unten in der Persistenz enthalten
							// dann wird Default geschrieben!

							if (!settings_nodes_from_Persister.ContainsKey (propname))
							{
								prop.Value = prop.DefaultValue;
							}
							else
							{
								var value = settings_nodes_from_Persister[propname];

								if (value != null)
								{
									prop.Value = value;
								}
							}
						}
					}

				}
				catch (Exception e)
				{
					Trace.WriteLine (e.Message + e.StackTrace + "\n" + "Could not ReadSettings of component: " + component.ComponentName + "\n" + "using default configuration", "DixConfig");
				}
			}
			//----------------------------------------------------------------------

			public void ReadConfiguration (IDixConfiguration configuration,bool withSettings)
			{
				bool generateException = false; 

				try
				{
					// With this local always true, the first branch is taken only for the Default
					// configuration system.
					bool isMdsActive = true;

					ConfigurationFileNodeDictionary mds_nodes_from_file = null;
					ConfigurationFileNodeDictionary nodes_from_file = null;
					if ((configuration.ConfigurationSystem == DixConfigurationSystem.Default) ||
							(!isMdsActive))
					{
						// For the Default system a single file is read into the MDS slot, and the
						// plain file dictionary stays null.
						var configurationFile = new ConfigurationFile.DixConfigurationFile (component, configuration, 
																											RootConfigurationClass.ConfigurationFileCatalogEnabled);

						mds_nodes_from_file = configurationFile.ReadConfigurationFile (out generateException);
					}
					else
					{
						// Otherwise a copy of the configuration, switched to MDS, is read first,
						// and then the file for the given configuration; both dictionaries reach
						// the mixer, and generateException keeps the flag from the second read.
						var mds_config = new ConfigurationDataObject (configuration);
						mds_config.ConfigurationSystem = DixConfigurationSystem.MDS;
						var mconfigurationFile = new ConfigurationFile.DixConfigurationFile (component, mds_config, RootConfigurationClass.ConfigurationFileCatalogEnabled);

						mds_nodes_from_file = mconfigurationFile.ReadConfigurationFile(out generateException);

						ConfigurationFile.DixConfigurationFile file = new ConfigurationFile.DixConfigurationFile (component, configuration, RootConfigurationClass.ConfigurationFileCatalogEnabled);
						nodes_from_file = file.ReadConfigurationFile (out generateException);
					}

					ConfigurationFileNodeDictionary settings_from_Persister = null;

					if (withSettings)
					{
						ConfigurationReadContext rd = new ConfigurationReadContext ();

						// Settings are read for the current configuration, not for the
						// configuration passed in.
						rd.Configuration = DixConfiguration.CurrentConfiguration;
						rd.RootConfigurationClass = RootConfigurationClass;
						rd.PersisterContext = PropertyPersisterContext.CreatePropertyPersister (component.ApplicationName, component.ComponentName);
						settings_from_Persister = new ConfigurationFileNodeDictionary ();

						settings_from_Persister.ReadFromPropertyPersister (Properties, rd);

					}


					// The mixer receives the configuration, so it can decide how the MDS, file and
					// settings layers apply to it.
					new ConfigurationPropertyMixer () { PropertyDictionary = Properties,
																							MdsConfigurationFileDictionary = mds_nodes_from_file,
																							ConfigurationFileDictionary = nodes_from_file, 
																							SettingsDictionary = settings_from_Persister
					}.MixProperties (configuration);

				}
				catch (Exception e)
				{
					Trace.WriteLine (e.Message + e.StackTrace + "\n" + "Could not read configuration of component: " + component.ComponentName + "\n" + "using default configuration", "DixConfig");
					if (generateException)
					{
						throw;
					}
				}

				// This also runs after a swallowed read failure, showing whatever values remained.
				if (TraceEnabled)
				{
					Properties.TraceConfigurationProperties ();
				}
		}


			public void ResetToDefaultValues ()
			{
				Properties.ResetToDefaultValues ();
				if (TraceEnabled)
				{
					Properties.TraceConfigurationProperties ();
				}
			}

			/// <summary>
			/// Unlike ResetToDefaultValues, this clears values rather than restoring defaults.
			/// </summary>
			public void ClearValues ()
			{
				Properties.ClearValues ();
				if (TraceEnabled)
				{
					Properties.TraceConfigurationProperties ();
				}
			}

			/// <summary>
			/// Returns the text built by the dictionary; the TraceEnabled flag is not checked here.
			/// </summary>
			public string TraceConfigurationProperties ()
			{
				return Properties.TraceConfigurationProperties ();
			}
		}
		#endregion
	}
