// Stand-in for the SDK's toolset library: every folder under the toolsets root but Launcher is a
// toolset; Launcher\CurrentToolset.txt names the current one, and every folder under
// Launcher\Components is a component, installed while it holds a file named Installed.
namespace ToolsetManagement.Core
{
    using SdkCore;
    using System;
    using System.IO;
    using System.Linq;

    public class Toolset
    {
        public String Name { get; set; }
        public Boolean IsCurrent { get; set; }
    }

    public class ToolsetComponent
    {
        public String Name { get; set; }
        public Boolean? IsInstalled { get; set; }

        /// <summary>
        /// False while the component's folder holds a file named Required.
        /// </summary>
        public Boolean CanUninstall { get; set; }

        /// <summary>
        /// The SDK's own button labels; this stand-in keeps none, so the application's labels show.
        /// </summary>
        public String GuiLabelDo { get; set; }
        public String GuiLabelUnDo { get; set; }
    }

    public static class ToolsetManager
    {
        private const String CurrentToolsetRecord = "CurrentToolset.txt";
        private const String InstalledMarker = "Installed";

        public static Toolset[] GetToolsets()
        {
            String root = SdkFolders.Root(SdkFolders.ToolsetsVariable);
            String recordPath = SdkFolders.LauncherPath(CurrentToolsetRecord);
            String current = File.Exists(recordPath) ? File.ReadAllText(recordPath) : null;
            return SdkFolders.Names(root, SdkFolders.Launcher).Select(name => new Toolset { Name = name, IsCurrent = name == current }).ToArray();
        }

        /// <summary>
        /// Null when no toolset has that name.
        /// </summary>
        public static Toolset GetToolset(String name)
        {
            return GetToolsets().FirstOrDefault(toolset => toolset.Name == name);
        }

        public static ToolsetComponent[] GetComponents()
        {
            String components = ComponentsPath();
            return SdkFolders.Names(components).Select(name => new ToolsetComponent
            {
                Name = name,
                IsInstalled = File.Exists(Path.Combine(components, name, InstalledMarker)),
                CanUninstall = !File.Exists(Path.Combine(components, name, "Required"))
            }).ToArray();
        }

        public static void RemoveToolset(String name)
        {
            Directory.Delete(FindToolset(name), true);
        }

        public static void SetCurrentToolset(String name)
        {
            FindToolset(name);
            SdkFolders.Record(CurrentToolsetRecord, name);
        }

        public static void SetComponentInstalled(String name, Boolean installed)
        {
            String marker = Path.Combine(SdkFolders.Find(ComponentsPath(), name), InstalledMarker);
            if (installed)
            {
                File.WriteAllText(marker, String.Empty);
            }
            else
            {
                File.Delete(marker);
            }
        }

        private static String FindToolset(String name)
        {
            return SdkFolders.Find(SdkFolders.Root(SdkFolders.ToolsetsVariable), name, SdkFolders.Launcher);
        }

        private static String ComponentsPath()
        {
            return SdkFolders.LauncherPath("Components");
        }
    }
}
