// Stand-in for the SDK's platform library: every folder under the platforms root is a platform.
namespace PlatformManagement.Core
{
    using SdkCore;
    using System;
    using System.IO;
    using System.Linq;

    public class Platform
    {
        public String Name { get; set; }

        /// <summary>
        /// The platform's folder; CompareWindow reads documentation\BMPIds.xml in it.
        /// </summary>
        public String DirectoryPath { get; set; }
    }

    public static class PlatformManager
    {
        public static Platform[] GetPlatforms()
        {
            String root = SdkFolders.Root(SdkFolders.PlatformsVariable);
            return SdkFolders.Names(root).Select(name => new Platform { Name = name, DirectoryPath = Path.Combine(root, name) }).ToArray();
        }

        public static void RemovePlatform(String name)
        {
            Directory.Delete(SdkFolders.Find(SdkFolders.Root(SdkFolders.PlatformsVariable), name), true);
        }

        public static void SetDefaultPlatform(String name)
        {
            SdkFolders.Find(SdkFolders.Root(SdkFolders.PlatformsVariable), name);
            SdkFolders.Record("DefaultPlatform.txt", name);
        }
    }
}
