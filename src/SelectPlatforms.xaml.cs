/*
 * Shows the platforms that PlatformManager reports as a list and lets the user compare two or more
 * of them. The constructor fills the list box with Platform objects, shown by their Name. The
 * compare button opens a CompareWindow with the selected Platforms if more than one is selected,
 * and a warning dialog otherwise. Errors are written to trace output and are not shown to the
 * user.
 */
namespace SDKManager {
    using PlatformManagement.Core;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    
    
    /// <summary>
    /// SelectPlatforms.xaml 的互動邏輯
    /// </summary>
    public partial class SelectPlatforms : System.Windows.Window {
        
        /// <summary>
        /// SelectPlatforms Constructor
        /// </summary>
        public SelectPlatforms() {
            this.InitializeComponent();
            this.PopulatePlatformList();
        }
        
        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.Close();
        }
        
        private void ApplyDarkOverlay() {
            // An opacity mask uses only the alpha channel, so an alpha of 99 out of 255 draws the
            // window at about 39% opacity.
            this.OpacityMask = new SolidColorBrush(Color.FromArgb(99, 0, 0, 0));
        }
        
        private void ClearOverlay() {
            this.OpacityMask = null;
        }
        
        private static IEnumerable<T> Cast<T>(IEnumerable list) {
            // Casts lazily, item by item; a non-Platform item would throw here, but the list box
            // only ever holds Platforms.
            foreach (var item in list)
                yield return (T)item;
        }
        
        /// <summary>
        /// Method which compares ClassIds
        /// </summary>
        private void Compare_ClassIds() {
            this.ApplyDarkOverlay();
            System.Collections.IList selectedItems = this._platformListBox.SelectedItems;
            // The selection is copied into a new list, so the compare window does not share the
            // list box's live collection.
            List<Platform> platforms = new List<Platform>(SelectPlatforms.Cast<Platform>(selectedItems));
            CompareWindow compareWindow = new CompareWindow(platforms);
            compareWindow.Owner = this;
            // Show returns without waiting, so the overlay is cleared as soon as the compare
            // window opens.
            compareWindow.Show();
            this.ClearOverlay();
        }
        
        private void PopulatePlatformList() {
            try {
                // Only IOException is caught; if the call throws, the list keeps whatever it held
                // before.
                Platform[] platforms = PlatformManager.GetPlatforms();
                this._platformListBox.DisplayMemberPath = "Name";
                // The list is cleared before filling, so a second call does not show duplicates.
                this._platformListBox.Items.Clear();
                foreach (Platform platform in platforms) {
                    this._platformListBox.Items.Add(platform);
                }
            }
            catch (IOException e) {
                Trace.WriteLine(e.Message);
            }
        }
        
        private void CompareButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            try {
                // A comparison needs at least two platforms, so one or zero selected gives the
                // warning.
                if (this._platformListBox.SelectedItems.Count > 1) {
                    this.Compare_ClassIds();
                }
                else {
                    // FindResource throws if a key is missing; the catch below writes that to
                    // trace and no dialog appears.
                    string title = (string)System.Windows.Application.Current.FindResource("SelectPlatforms");
                    string message = (string)System.Windows.Application.Current.FindResource("SelectPlatformsWarning");
                    MessageBoxWindow warning = new MessageBoxWindow(title, message, MessageBoxButton.OK, IconType.Warning);
                    warning.Owner = this;
                    warning.ShowDialog();
                }
            }
            catch (Exception ex) {
                Trace.WriteLine(ex.Message);
            }
        }
    }
}
