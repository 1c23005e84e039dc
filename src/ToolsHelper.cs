namespace SDKManager
{
    using System;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Tools Helper
    /// </summary>
    class ToolsHelper
    {
        /// <summary>
        /// Method which determines whether or not to replace environment variables
        /// </summary>
        public static string ExpandEnvironmentVariables(string name)
        {
            // Only the first %NAME% pair is expanded; any later pair is left as written.
            int startIdx = name.IndexOf('%');
            // A lone '%' as the last character has nothing after it to close a variable, so the
            // name is returned unchanged.
            if (startIdx >= 0 && startIdx < name.Length - 1)
            {
                var endIdx = name.IndexOf('%', startIdx + 1);
                // With no closing '%', endIdx is -1 and Substring throws outside the try block, so
                // the exception reaches the caller.
                var token = name.Substring(startIdx, endIdx - startIdx + 1);
                var variableName = token.Trim(new[] { '%' });
                try
                {
                    // Reads machine-level variables only; one set just for the user or the process
                    // is not seen.
                    var newVal = Environment.GetEnvironmentVariable(variableName, EnvironmentVariableTarget.Machine);
                    // If the variable is not set, newVal is null and the %NAME% text is kept.
                    if (newVal != null)
                    {
                        return name.Replace(token, newVal);
                    }
                }
                catch (Exception) { }
            }
            return name; // finally just return if not found
        }

        /// <summary>
        /// Method which returns the path to the KitMgr exe
        /// </summary>
        public static string GetKitManagerExePath()
        {
            string path = "%BREWMP_TOOLSETS_ALL%\\Launcher\\KM.exe";
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the KitMgr results file
        /// </summary>
        public static string GetKitManagerResultsFilePath()
        {
            // Result files live under the user's roaming application data, not under the toolsets
            // folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talvavan\\Brew MP\\KM\\Results.txt");
        }

        /// <summary>
        /// Method which returns the path to the ToolSets All folder 
        /// </summary>
        public static string GetToolsetsAllPath()
        {
            string path = "%BREWMP_TOOLSETS_ALL%";
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the Platforms All folder 
        /// </summary>
        public static string GetPlatformsAllPath()
        {
            string path = "%BREWMP_PLATFORMS_ALL%";
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the Testsets All folder 
        /// </summary>
        public static string GetTestsetsAllPath()
        {
            string path = "%BREWMP_TESTSETS_ALL%";
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the PlatformMgr exe
        /// </summary>
        public static string GetPlatformManagerExePath()
        {
            string path = "%BREWMP_TOOLSETS_ALL%\\Launcher\\PM.exe";
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the PlatformMgr results file
        /// </summary>
        public static string GetPlatformManagerResultsFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talvavan\\Brew MP\\PM\\Results.txt");
        }

        /// <summary>
        /// Method which returns the path to the ToolsetMgr exe
        /// </summary>
        public static string GetToolsetManagerExePath()
        {
            string path = "%BREWMP_TOOLSETS_ALL%\\Launcher\\ToolsMgr.exe";
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the ToolsetMgr results file
        /// </summary>
        public static string GetToolsetManagerResultsFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ToolsMgr\\ToolsMgr.txt");
        }

        /// <summary>
        /// Method which returns the path to the TestsetMgr exe
        /// </summary>
        public static string GetTestsetManagerExePath()
        {
            string path = "%BREWMP_TOOLSETS_ALL%\\Launcher\\TestsMgr.exe";
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the TestsetMgr exe
        /// when you know which version you want to remove (uninstall)
        /// </summary>
        public static string GetTestsetManagerExePath(string version)
        {
            // The version becomes one folder under the testsets root, e.g. "1.2" gives
            // "%BREWMP_TESTSETS_ALL%\\1.2\\RemoveThisTest.exe" before expansion.
            string path = String.Format("%BREWMP_TESTSETS_ALL%\\{0}\\RemoveThisTest.exe", version);
            return ToolsHelper.ExpandEnvironmentVariables(path);
        }

        /// <summary>
        /// Method which returns the path to the TestsetMgr results file
        /// </summary>
        public static string GetTestsetManagerResultsFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talvavan\\Brew MP\\TK\\Results.txt");
        }

        /// <summary>
        /// Method which calls the action
        /// </summary>
        public static OutputInfo ExecuteAction(string exePath, string arguments)
        {
            OutputInfo output = null;
            try
            {
                // gather the current information
                var fileInfo = new FileInfo(exePath);

                // configure a new process
                using (var process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo(exePath);
                    // Runs the tool from its own folder so relative paths inside it resolve there.
                    process.StartInfo.WorkingDirectory = fileInfo.DirectoryName;
                    process.StartInfo.Arguments = arguments;
                    // UseShellExecute must be true for the runas verb to take effect; redirection is
                    // not possible with it, hence the false flags.
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.RedirectStandardError = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    // if we are running on Vista, then we need the well-known verb 'runas'
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        process.StartInfo.Verb = "runas";
                    }

                    // wait for the action to complete
                    process.Start();
                    // Blocks the calling thread until the tool exits; on the UI thread the window
                    // stops responding meanwhile.
                    process.WaitForExit();
                    output = new OutputInfo();
                    // The tool's exit code is the result: 0 on success.
                    output.ReturnCode = process.ExitCode;
                    output.Message = (output.ReturnCode == 0) ? "Success" : "Error";
                }
            }
            catch (Exception ex)
            {
                // Includes the user declining the elevation prompt, which makes Start throw.
                Trace.WriteLine(ex.Message);
				output = new OutputInfo();
                output.Message = ex.Message;
                output.ReturnCode = -1; // -1 : cannot be read
            }
            return output;
        }

        /// <summary>
        /// Method which calls the action
        /// </summary>
        public static OutputInfo ExecuteAction(string exePath, string arguments, string outputFilePath)
        {
            OutputInfo output = null;
            try
            {
                // gather the current information
                var fileInfo = new FileInfo(exePath);

                // configure a new process
                using (var process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo(exePath);
                    process.StartInfo.WorkingDirectory = fileInfo.DirectoryName;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.RedirectStandardError = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    // if we are running on Vista, then we need the well-known verb 'runas'
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        process.StartInfo.Verb = "runas";
                    }
                    // A results file left from an earlier run is removed first, so that it is not
                    // read as this run's result.
                    if (File.Exists(outputFilePath))
                    {
                        File.Delete(outputFilePath);
                    }
                    // wait for the action to complete, then gather the results by searching the results file path
                    process.Start();
                    process.WaitForExit();
                    // The tool is expected to write its results here.
                    if (File.Exists(outputFilePath))
                    {
                        string message = File.ReadAllText(outputFilePath);
                        // The file text is handed to OutputInfo to parse into message and return code.
                        output = new OutputInfo(message);
                    }
                    else
                    {
                        output = new OutputInfo();
                        output.Message = "Error";
                        output.ReturnCode = -1; // -1 : cannot be read
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                output = new OutputInfo();
                output.Message = ex.Message;
                output.ReturnCode = -1; // -1 : cannot be read
            }
            return output;
        }
    }
}
