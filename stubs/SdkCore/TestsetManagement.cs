// Stand-in for the SDK's test set library: every folder under the test sets root is a test set.
namespace TestsetManagement.Core
{
    using SdkCore;
    using System;
    using System.IO;
    using System.Linq;

    public class Testset
    {
        public String Name { get; set; }
    }

    public static class TestsetManager
    {
        public static Testset[] GetTestsets()
        {
            return SdkFolders.Names(SdkFolders.Root(SdkFolders.TestsetsVariable)).Select(name => new Testset { Name = name }).ToArray();
        }

        public static void RemoveTestset(String name)
        {
            Directory.Delete(SdkFolders.Find(SdkFolders.Root(SdkFolders.TestsetsVariable), name), true);
        }

        public static void SetDefaultTestset(String name)
        {
            SdkFolders.Find(SdkFolders.Root(SdkFolders.TestsetsVariable), name);
            SdkFolders.Record("DefaultTestset.txt", name);
        }
    }
}
