// Stand-in for the SDK's four command-line managers (KM.exe, PM.exe, ToolsMgr.exe and
// TestsMgr.exe in the toolsets root's Launcher folder): one program, built under the four names,
// that takes the commands IndeterminateProgressWindow sends and does their work on the folder tree
// of the stubs/SdkCore library.
namespace Managers
{
    using PlatformManagement.Core;
    using SDKManager;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using TestsetManagement.Core;
    using ToolsetManagement.Core;

    internal static class Program
    {
        /// <summary>
        /// One command: the manager's results file, the flag that asks for it, and the work.
        /// </summary>
        private class Command
        {
            public Func<String> ResultsFilePath;
            public String ToFileFlag;
            public Action<String> Run;
        }

        private static readonly Dictionary<String, Command> Commands = new Dictionary<String, Command>
        {
            { "sck -p", new Command { ResultsFilePath = ToolsHelper.GetKitManagerResultsFilePath, ToFileFlag = "-o", Run = PlatformManager.SetDefaultPlatform } },
            { "sck -e", new Command { ResultsFilePath = ToolsHelper.GetKitManagerResultsFilePath, ToFileFlag = "-o", Run = TestsetManager.SetDefaultTestset } },
            { "rp", new Command { ResultsFilePath = ToolsHelper.GetPlatformManagerResultsFilePath, ToFileFlag = "-o", Run = PlatformManager.RemovePlatform } },
            { "rt", new Command { ResultsFilePath = ToolsHelper.GetTestsetManagerResultsFilePath, ToFileFlag = "-o", Run = TestsetManager.RemoveTestset } },
            { "rm", new Command { ResultsFilePath = ToolsHelper.GetToolsetManagerResultsFilePath, ToFileFlag = "toFile", Run = ToolsetManager.RemoveToolset } },
            { "sc", new Command { ResultsFilePath = ToolsHelper.GetToolsetManagerResultsFilePath, ToFileFlag = "toFile", Run = ToolsetManager.SetCurrentToolset } },
            { "ico", new Command { ResultsFilePath = ToolsHelper.GetToolsetManagerResultsFilePath, ToFileFlag = "toFile", Run = name => ToolsetManager.SetComponentInstalled(name, true) } },
            { "rco", new Command { ResultsFilePath = ToolsHelper.GetToolsetManagerResultsFilePath, ToFileFlag = "toFile", Run = name => ToolsetManager.SetComponentInstalled(name, false) } },
        };

        /// <summary>
        /// Prints the result, and with the command's flag also writes it to the manager's results
        /// file in the text that OutputInfo parses: 0 on success, negative on error.
        /// </summary>
        private static Int32 Main(String[] args)
        {
            Int32 nameIndex = args.FirstOrDefault() == "sck" ? 2 : 1;
            String verb = String.Join(" ", args.Take(nameIndex));
            Command command;
            if (!Commands.TryGetValue(verb, out command)
                || args.Length < nameIndex + 1 || args.Length > nameIndex + 2
                || (args.Length == nameIndex + 2 && args[nameIndex + 1] != command.ToFileFlag))
            {
                Console.Error.WriteLine("Unknown command: " + String.Join(" ", args));
                return -2;
            }

            String name = args[nameIndex];
            String message = String.Format("{0} {1}: done", verb, name);
            Int32 code = 0;
            try
            {
                command.Run(name);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                code = -1;
            }

            Console.WriteLine(message);
            if (args.Length == nameIndex + 2)
            {
                String resultsFilePath = command.ResultsFilePath();
                Directory.CreateDirectory(Path.GetDirectoryName(resultsFilePath));
                File.WriteAllText(resultsFilePath, String.Format("Time stamp: {0:s}{3}Output: {1}{3}Error code: {2}", DateTime.Now, message, code, Environment.NewLine));
            }
            return code;
        }
    }
}
