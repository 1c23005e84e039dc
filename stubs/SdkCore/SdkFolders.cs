// Stand-in for the SDK's libraries: the folder rules that PlatformManager, TestsetManager and
// ToolsetManager share.
namespace SdkCore
{
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The SDK's tree on disk, under the folders named by the same variables that ToolsHelper
    /// expands, read as this process sees them. Every folder under a root is one item.
    /// </summary>
    internal static class SdkFolders
    {
        public const String PlatformsVariable = "BREWMP_PLATFORMS_ALL";
        public const String TestsetsVariable = "BREWMP_TESTSETS_ALL";
        public const String ToolsetsVariable = "BREWMP_TOOLSETS_ALL";

        /// <summary>
        /// The toolsets root's folder that holds the managers, and this stand-in's records.
        /// </summary>
        public const String Launcher = "Launcher";

        /// <summary>
        /// A variable that is not set is a missing root, as a folder that is not there.
        /// </summary>
        public static String Root(String variable)
        {
            String path = Environment.GetEnvironmentVariable(variable);
            if (String.IsNullOrEmpty(path))
            {
                throw new DirectoryNotFoundException(variable + " is not set");
            }
            return path;
        }

        public static String[] Names(String root, params String[] except)
        {
            return Directory.GetDirectories(root).Select(Path.GetFileName).Except(except)
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToArray();
        }

        /// <summary>
        /// The folder of the item with that exact name; an unknown name throws.
        /// </summary>
        public static String Find(String root, String name, params String[] except)
        {
            if (!Names(root, except).Contains(name))
            {
                throw new DirectoryNotFoundException(String.Format("There is no {0} under {1}", name, root));
            }
            return Path.Combine(root, name);
        }

        /// <summary>
        /// A file or folder in the Launcher folder, where this stand-in keeps its records.
        /// </summary>
        public static String LauncherPath(String name)
        {
            return Path.Combine(Root(ToolsetsVariable), Launcher, name);
        }

        /// <summary>
        /// A record such as the current toolset: one text file in the Launcher folder.
        /// </summary>
        public static void Record(String fileName, String value)
        {
            File.WriteAllText(LauncherPath(fileName), value);
        }
    }
}
