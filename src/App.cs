/*
 * Sets the UI culture before any window exists and passes process entry to SingleInstanceManager.
 * The constructor reads the saved Locale setting and falls back to English when the satellite
 * resource assembly or the SimSun font is missing. OnStartup queues a signal on a named system
 * event. Application_Startup shows the main window, and Activate later brings that window to the
 * front.
 */
namespace SDKManager
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using System.Reflection;
    using System.IO;
    using System.Drawing;

    public partial class App : Application
    {
        public App()
        {
            // Set culture from setting at startup, if its language pack is present
            bool foundChineseFont = false;
            string locale = SDKManager.Properties.Settings.Default.Locale;
            // A null setting, or "en-US" in any letter case, skips the whole block. The thread's
            // UI culture then stays at the system default rather than being set to English
            // explicitly.
            if (locale != null && String.Compare(locale, "en-US", true) != 0)
            {
                try
                {
                    FileInfo fileInfo = new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location);
                    DirectoryInfo dir = fileInfo.Directory;
                    // Resources are looked up in a subfolder named after the locale beside the
                    // executable, e.g. "zh-CN" gives <exe dir>\zh-CN\SDKManagerApp.resources.dll.
                    string fileToCheck = System.IO.Path.Combine(dir.FullName, string.Format(@"{0}\SDKManagerApp.resources.dll", locale));
                    if (!File.Exists(fileToCheck))
                    {
                        string message = string.Format("The language pack for the locale \"{0}\" was not found. \nSDK Manager has reverted to English.", locale);
                        Trace.WriteLine(message);
                        locale = "en-US";
                    }
                    else
                    {
                        // Check if the SimSun font is installed
                        foreach (FontFamily font in FontFamily.Families)
                        {
                            // This check runs for every non-English locale whose resources exist,
                            // not only Chinese ones, so without SimSun any such locale falls back
                            // to English.
                            if (font.Name == "SimSun")
                            {
                                foundChineseFont = true;
                            }
                        }

                        // if the font is missing, then don't enable Chinese
                        if (!foundChineseFont)
                        {
                            string message = "Please install Chinese language files and try again. \nSDK Manager has reverted to English.";
                            Trace.WriteLine(message);
                            locale = "en-US";
                        }
                    }

                    // An unknown culture name throws here; the catch below only traces it, so the
                    // UI culture stays unchanged.
                    CultureInfo culture = new CultureInfo(locale);
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
                catch (Exception)
                {
                    Trace.WriteLine("Locale value is invalid");
                }
            }           
        }

        /// <summary>
        /// BeginInvoke only queues the callback, so it runs after OnStartup returns and after
        /// queued work of higher priority, not during startup itself.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Close splash screen at next event processing
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (DispatcherOperationCallback)delegate(object unused) {
                this.CloseSplashScreen();
                return null;
            }, this);
            base.OnStartup(e);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MainWindow window = new MainWindow();
            window.Show();
        }

        private void CloseSplashScreen()
        {
            // The name is shared across processes. If no handle to the event exists, it is created
            // unsignalled; because it is manual-reset, it stays signalled for every waiter until
            // reset.
            using (EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, @"CloseSplashScreenEventSDKManager"))
            {
                eventWaitHandle.Set();
            }
        }

        public void Activate()
        {
            this.MainWindow.Activate();
        }

        [STAThread()]
        public static void Main(string[] args)
        {
            SingleInstanceManager manager = new SingleInstanceManager();
            manager.Run(args);
        }
    }
}
