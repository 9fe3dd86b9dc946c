/*
 * Chooses the special installer and its matching directories object from the SpecialInstallerName
 * in the TelveRixInfo file, caches both, and hands them out. Both public getters take the same
 * lock and call Select. Select picks again only when nothing is cached yet or when the info file
 * path differs from the one the cached choice was made for, so the installer and the directories
 * always come from the same selection. A missing info path, an unreadable or absent file, an empty
 * name or a name no entry matches all lead to the base classes.
 */
using System;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Special.ApplicationData;
using TordeRio.Dix.InstallerApplication.Special.DALLADEX;
using TordeRio.Dix.InstallerApplication.Special.JALDANIA;
using TordeRio.Dix.InstallerApplication.Special.LanroVel;
using TordeRio.Dix.InstallerApplication.Special.NoLeak;
using TordeRio.Dix.InstallerApplication.Special.QUAVANIA;
using TordeRio.Dix.InstallerApplication.Special.Scope;
using TordeRio.Dix.InstallerApplicationCommon;

namespace TordeRio.Dix.InstallerApplication.Special
{
    /// <summary>
    /// Picks the special installer whose Name is UserInteractions.SpecialInstallerName of the
    /// TelveRixInfo file (Globals.TelveRixInfoFile, else the default path), else the base classes.
    /// The choice is kept until another info file is set.
    /// </summary>
    internal static class InstallerFactory
    {
        /// <summary>
        /// SpecialApplicationDataInstaller stands for its older copy ApplicationDataInstaller (same Name).
        /// MyMeasureDataInstaller joins when it builds (it needs DIX.Component).
        /// </summary>
        private static readonly Func<SpecialInstallerBase>[] SpecialInstallers =
        {
            () => new SpecialApplicationDataInstaller(),
            () => new SpecialInstallerDALLADEX(),
            () => new SpecialInstallerJALDANIA(),
            () => new SpecialInstallerLanroVel(),
            () => new SpecialInstallerNoLeak(),
            () => new SpecialInstallerQUAVANIA(),
            () => new CustomMeasureTreeInstaller(),
            () => new LeakageTestDataInstaller(),
            () => new MyMeasureDataInstaller(),
        };

        private static readonly object sync = new object();
        /// <summary>
        /// The info file path the cached pair was chosen for, compared by string equality. It is ""
        /// when no path could be found.
        /// </summary>
        private static string selectedFor;
        private static SpecialInstallerBase specialInstaller;
        private static SpecialDirectoriesBase specialDirectories;

        public static SpecialInstallerBase GetSpecialInstaller()
        {
            lock (sync)
            {
                // Select runs under the lock, so a concurrent caller never sees the installer from
                // one selection paired with the directories from another.
                Select();
                return specialInstaller;
            }
        }

        public static SpecialDirectoriesBase GetSpecialDirectories()
        {
            lock (sync)
            {
                Select();
                return specialDirectories;
            }
        }

        private static void Select()
        {
            string infoFile = GetTelveRixInfoFile();
            // On the first call specialInstaller is null, so a selection always happens once,
            // whatever the path.
            if (specialInstaller != null && infoFile == selectedFor)
            {
                return;
            }
            selectedFor = infoFile;

            string name = GetSpecialInstallerName(infoFile);
            // The base installer is set first, so an empty or unmatched name leaves it in place.
            specialInstaller = new SpecialInstallerBase();
            if (name.Length > 0)
            {
                // Each factory builds a new instance only to read its Name. The loop stops at the
                // first match, so when two entries share a Name the earlier one in the list wins.
                foreach (Func<SpecialInstallerBase> create in SpecialInstallers)
                {
                    SpecialInstallerBase installer = create();
                    if (installer.Name == name)
                    {
                        specialInstaller = installer;
                        break;
                    }
                }
            }

            // Only the JALDANIA and QUAVANIA installers (or classes derived from them) get their
            // own directories. Every other installer, including the base, gets
            // SpecialDirectoriesBase.
            if (specialInstaller is SpecialInstallerJALDANIA)
            {
                specialDirectories = new SpecialJALDANIADirectories();
            }
            else if (specialInstaller is SpecialInstallerQUAVANIA)
            {
                specialDirectories = new SpecialQUAVANIADirectories();
            }
            else
            {
                specialDirectories = new SpecialDirectoriesBase();
            }
            // Both the chosen Name and the requested name are traced. An unknown request therefore
            // shows up as the base Name next to the name that was asked for.
            Trace.WriteLine("SpecialInstaller=" + specialInstaller.Name + " (SpecialInstallerName=\"" + name + "\")", "InstallerFactory");
        }

        private static string GetTelveRixInfoFile()
        {
            // An info file set explicitly takes precedence over the default path.
            if (!string.IsNullOrEmpty(Globals.TelveRixInfoFile))
            {
                return Globals.TelveRixInfoFile;
            }
            try
            {
                return Globals.GetDefaultTelveRixInfoPath();
            }
            catch (Exception e)
            {
                Trace.WriteLine("No default TelveRixInfo path: " + e.Message, "InstallerFactory");
                return "";
            }
        }

        private static string GetSpecialInstallerName(string infoFile)
        {
            // An empty path or a missing file means no special installer, without trying to load
            // anything.
            if (infoFile.Length == 0 || !File.Exists(infoFile))
            {
                return "";
            }
            try
            {
                TelveRixInfo info = TelveRixInfo.LoadFromXmlFile(infoFile);
                // A null name becomes "" so that the Length check in Select works.
                return info.UserInteractions.SpecialInstallerName ?? "";
            }
            catch (Exception e)
            {
                Trace.WriteLine("TelveRixInfo " + infoFile + " not readable: " + e.Message, "InstallerFactory");
                return "";
            }
        }
    }
}
