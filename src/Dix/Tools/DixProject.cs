using System;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Locations of the in-house developer environment (build machine, developer server, projects
    /// folder). Each comes from an environment variable; with none set it is empty, as on a
    /// customer machine.
    /// </summary>
    public static class DixProject
    {
        public static string BuildmachineName
        {
            get { return Setting("DIX_BUILDMACHINE_NAME"); }
        }

        public static string GetBuildmachineBuildShare()
        {
            return Directory("DIX_BUILDMACHINE_BUILDSHARE");
        }

        public static string GetBuildmachineBuildShare(string version)
        {
            string share = GetBuildmachineBuildShare();
            return share.Length == 0 ? "" : DixTools.AppendDirectorySeparator(share + version);
        }

        public static string GetDeveloperServerDSSToolsDir(string version)
        {
            return Directory("DIX_DEVELOPER_TOOLS_DIR");
        }

        public static string GetProjectsDirectory()
        {
            return Directory("DIX_PROJECTS_DIR");
        }

        public static bool IsSVNDixSourceRoot()
        {
            return "svn".Equals(Setting("DIX_SOURCE_REPOSITORY"), StringComparison.OrdinalIgnoreCase);
        }

        private static string Setting(string name)
        {
            return Environment.GetEnvironmentVariable(name) ?? "";
        }

        private static string Directory(string name)
        {
            string directory = Setting(name);
            return directory.Length == 0 ? "" : DixTools.AppendDirectorySeparator(directory);
        }
    }
}
