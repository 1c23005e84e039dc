/*
 * Fills four list boxes from the platform, toolset and test set managers, and turns each button
 * click into an IndeterminateProgressWindow that carries the chosen item and an Action (Set,
 * Install or Uninstall). RunAction shows that window as a modal dialog, warns when its result is
 * false, and then reads all four lists again, so the lists show the disk as it is after the
 * action. Compare opens SelectPlatforms and refreshes nothing.
 */
namespace SDKManager {
    using PlatformManagement.Core;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using TestsetManagement.Core;
    using ToolsetManagement.Core;

    /// <summary>
    /// Lists the SDK's platforms, toolsets, toolset components and test sets, and starts every
    /// action on them.
    /// </summary>
    public partial class MainWindow : System.Windows.Window {

        public MainWindow() {
            this.InitializeComponent();
            // The list boxes exist only after InitializeComponent has built the XAML, so the lists
            // are filled after it.
            this.PopulateLists();
        }

        private void PopulateLists() {
            // Each list is filled separately, so a failure in one list leaves the other three
            // filled. The methods return arrays, which convert to Func<IEnumerable>.
            MainWindow.Populate(this._platformListBox, PlatformManager.GetPlatforms);
            MainWindow.Populate(this._toolsetListBox, ToolsetManager.GetToolsets);
            MainWindow.Populate(this._componentListBox, ToolsetManager.GetComponents);
            MainWindow.Populate(this._testsetListBox, TestsetManager.GetTestsets);
        }

        /// <summary>
        /// A failure to read one list, such as a missing root folder, leaves that list empty.
        /// </summary>
        private static void Populate(ListBox listBox, Func<IEnumerable> getItems) {
            // Clearing first stops a refresh after an action from adding the same items twice.
            // Only IOException and the types derived from it, such as DirectoryNotFoundException,
            // are caught here; any other exception goes to the caller.
            listBox.Items.Clear();
            try {
                foreach (object item in getItems()) {
                    listBox.Items.Add(item);
                }
            }
            catch (IOException e) {
                Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Shows the progress window until its action ends, says when it failed, then reads the
        /// lists again.
        /// </summary>
        private void RunAction(IndeterminateProgressWindow progressWindow) {
            progressWindow.Owner = this;
            // ShowDialog returns a bool?, and only an explicit false shows the warning; true and
            // null do not.
            if (progressWindow.ShowDialog() == false) {
                // FindResource throws when the application has no "ActionFailed" resource.
                MessageBoxWindow warning = new MessageBoxWindow(progressWindow.Title, (string)Application.Current.FindResource("ActionFailed"), MessageBoxButton.OK, IconType.Warning);
                warning.Owner = this;
                warning.ShowDialog();
            }
            // The lists are read again whether the action succeeded or failed.
            this.PopulateLists();
        }

        private void Compare_Click(object sender, RoutedEventArgs e) {
            SelectPlatforms selectPlatforms = new SelectPlatforms();
            selectPlatforms.Owner = this;
            selectPlatforms.ShowDialog();
        }

        private void SetDefaultPlatform_Click(object sender, RoutedEventArgs e) {
            // When nothing is selected, the as cast gives null and the click does nothing.
            Platform platform = this._platformListBox.SelectedItem as Platform;
            if (platform != null) {
                this.RunAction(new IndeterminateProgressWindow(platform, Action.Set));
            }
        }

        private void UninstallPlatform_Click(object sender, RoutedEventArgs e) {
            Platform platform = this._platformListBox.SelectedItem as Platform;
            if (platform != null) {
                this.RunAction(new IndeterminateProgressWindow(platform, Action.Uninstall));
            }
        }

        private void ActivateToolset_Click(object sender, RoutedEventArgs e) {
            Toolset toolset = this._toolsetListBox.SelectedItem as Toolset;
            if (toolset != null) {
                this.RunAction(new IndeterminateProgressWindow(toolset, Action.Set));
            }
        }

        private void UninstallToolset_Click(object sender, RoutedEventArgs e) {
            // An IOException from building the selection window or from the action is only traced,
            // and no warning is shown.
            try {
                ToolsetSelectionWindow selectionWindow = new ToolsetSelectionWindow();
                selectionWindow.Owner = this;
                // The toolset to remove comes from the dialog, not from the toolset list's
                // selection, and it needs both a true result and a chosen toolset.
                if (selectionWindow.ShowDialog() == true && selectionWindow.SelectedToolset != null) {
                    this.RunAction(new IndeterminateProgressWindow(selectionWindow.SelectedToolset, Action.Uninstall));
                }
            }
            catch (IOException ex) {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The row's button does what its label, from ActionLabelConverter, says.
        /// </summary>
        private void ComponentAction_Click(object sender, RoutedEventArgs e) {
            // The sender is a button inside a component's row, so its DataContext is that row's
            // component. A sender that is not a FrameworkElement throws InvalidCastException.
            ToolsetComponent component = ((FrameworkElement)sender).DataContext as ToolsetComponent;
            if (component != null) {
                // Installed and removable gives Uninstall. Installed but not removable gives
                // Install. A null or false IsInstalled gives Install, because == true counts null
                // as not installed.
                Action action = (component.IsInstalled == true && component.CanUninstall) ? Action.Uninstall : Action.Install;
                this.RunAction(new IndeterminateProgressWindow(component, action));
            }
        }

        private void SetDefaultTestset_Click(object sender, RoutedEventArgs e) {
            Testset testset = this._testsetListBox.SelectedItem as Testset;
            if (testset != null) {
                this.RunAction(new IndeterminateProgressWindow(testset, Action.Set));
            }
        }

        private void UninstallTestset_Click(object sender, RoutedEventArgs e) {
            Testset testset = this._testsetListBox.SelectedItem as Testset;
            if (testset != null) {
                this.RunAction(new IndeterminateProgressWindow(testset, Action.Uninstall));
            }
        }
    }
}
