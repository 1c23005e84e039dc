/*
 * Hosts the WPF App inside the Visual Basic single-instance application base, so only one copy
 * runs. The first launch creates and runs App. Later launches are passed to the running process,
 * which calls Activate on its App instead of starting again.
 */
namespace SDKManager {
    using Microsoft.VisualBasic.ApplicationServices;
    using System.Windows;

    /// <summary>
    /// Class SingleInstanceManager
    /// </summary>
    public class SingleInstanceManager : WindowsFormsApplicationBase {
        
        private App app;
        
        /// <summary>
        /// SingleInstanceManager Constructor
        /// </summary>
        public SingleInstanceManager() {
            // Makes each later launch raise OnStartupNextInstance in the first process.
            this.IsSingleInstance = true;
        }
        
        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs) {
            base.OnStartup(eventArgs);
            this.app = new App();
            this.app.InitializeComponent();
            // Run blocks until the App exits; returning false keeps the base class from starting
            // its own message loop.
            this.app.Run();
            return false;
        }
        
        protected override void OnStartupNextInstance(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs) {
            base.OnStartupNextInstance(eventArgs);
            // The app field is set in OnStartup, which runs before any next-instance event.
            this.app.Activate();
        }
    }
}
