/*
 * Each test builds its own SDK tree in a new temporary folder with one platform and an empty
 * Launcher folder, and points the process's environment variables at it. It then runs Managers.exe
 * through ToolsHelper.ExecuteAction and checks both the parsed OutputInfo and the disk. The
 * variables are set for the whole process, and the child process inherits them.
 */
namespace SDKManager.Tests
{
    using System;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Runs the managers' stand-in as IndeterminateProgressWindow runs a manager, on an SDK tree in
    /// a temporary folder.
    /// </summary>
    public class ToolsHelperTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own random root.
        /// </summary>
        private readonly String root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Managers.exe must be copied next to the test assembly.
        /// </summary>
        private readonly String manager = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Managers.exe");

        public ToolsHelperTests()
        {
            // "Platform 1" is the only platform, and no test set root is set.
            Directory.CreateDirectory(Path.Combine(root, "platforms", "Platform 1"));
            Directory.CreateDirectory(Path.Combine(root, "toolsets", "Launcher"));
            // The variables the stand-in reads, and where the results files go under Mono.
            Environment.SetEnvironmentVariable("BREWMP_PLATFORMS_ALL", Path.Combine(root, "platforms"));
            Environment.SetEnvironmentVariable("BREWMP_TOOLSETS_ALL", Path.Combine(root, "toolsets"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
        }

        public void Dispose()
        {
            File.Delete(ToolsHelper.GetPlatformManagerResultsFilePath());
            Directory.Delete(root, true);
        }

        [Fact]
        public void ExecuteAction_RemovingAPlatformReturnsZeroAndTheFolderIsGone()
        {
            // The quotes keep "Platform 1" as one argument. "-o" is the rp command's flag, so the
            // manager also writes the results file that ExecuteAction reads.
            OutputInfo output = ToolsHelper.ExecuteAction(manager, " rp \"Platform 1\" -o", ToolsHelper.GetPlatformManagerResultsFilePath());

            Assert.Equal(0, output.ReturnCode);
            Assert.False(Directory.Exists(Path.Combine(root, "platforms", "Platform 1")));
        }

        [Fact]
        public void ExecuteAction_AnUnknownNameReturnsTheManagersError()
        {
            // No folder named "Platform 2" exists, so the manager's lookup throws. Its message,
            // which names the platform, comes back with a negative code.
            OutputInfo output = ToolsHelper.ExecuteAction(manager, " rp \"Platform 2\" -o", ToolsHelper.GetPlatformManagerResultsFilePath());

            Assert.True(output.ReturnCode < 0);
            Assert.Contains("Platform 2", output.Message);
        }

        [Fact]
        public void ExecuteAction_AManagerThatIsNotThereReturnsMinusOne()
        {
            // Launcher is empty, so this manager does not exist, and the platform must stay
            // untouched.
            String missing = Path.Combine(root, "toolsets", "Launcher", "PM.exe");

            OutputInfo output = ToolsHelper.ExecuteAction(missing, " rp \"Platform 1\" -o", ToolsHelper.GetPlatformManagerResultsFilePath());

            Assert.Equal(-1, output.ReturnCode);
            Assert.True(Directory.Exists(Path.Combine(root, "platforms", "Platform 1")));
        }
    }
}
