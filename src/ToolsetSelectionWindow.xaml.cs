/*
 * Lets the user pick a toolset other than the current one for uninstalling. The constructor adds
 * one radio button for each toolset that is not current and puts the current toolset's name into
 * the message text. Uninstall looks up the checked toolset by its displayed name, stores it in
 * SelectedToolset and closes with DialogResult true. The caller reads SelectedToolset after the
 * dialog closes; it is null if nothing was checked.
 */
namespace SDKManager {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using ToolsetManagement.Core;
    
    
    /// <summary>
    /// ToolsetSelectionWindow.xaml 的互動邏輯
    /// </summary>
    public partial class ToolsetSelectionWindow : System.Windows.Window {
        
        /// <summary>
        /// Set only by Uninstall_Click; it stays null until a checked button is found.
        /// </summary>
        private ToolsetManagement.Core.Toolset _selectedToolset;
        
        /// <summary>
        /// SelectedToolset
        /// </summary>
        public ToolsetManagement.Core.Toolset SelectedToolset {
            get {
                return this._selectedToolset;
            }
            set {
                this._selectedToolset = value;
            }
        }
        
        /// <summary>
        /// ToolsetSelectionWindow Constructor
        /// </summary>
        public ToolsetSelectionWindow() {
            this.InitializeComponent();
            ToolsetManagement.Core.Toolset[] _toolsets = ToolsetManager.GetToolsets();
            List<ToolsetManagement.Core.Toolset> _installedToolsets = new List<ToolsetManagement.Core.Toolset>();
            // If no toolset is current, this stays empty and the placeholder is simply removed
            // from the message.
            string _currentToolsetName = "";
            foreach (ToolsetManagement.Core.Toolset toolset in _toolsets) {
                // The current toolset gets no button, so it cannot be chosen.
                if (!toolset.IsCurrent) {
                    _installedToolsets.Add(toolset);
                    RadioButton _radioButton = new RadioButton();
                    // The name shown on the button is also the key used later to look the toolset
                    // up.
                    _radioButton.SetValue(RadioButton.ContentProperty, toolset.Name);
                    // A shared group name makes the buttons exclusive, so at most one is checked.
                    _radioButton.SetValue(RadioButton.GroupNameProperty, "ToolsetList");
                    _radioButton.SetValue(MarginProperty, new Thickness(10, 0, 0, 10));
                    this._toolsetList.Children.Add(_radioButton);
                }
                else {
                    _currentToolsetName = toolset.Name;
                }
            }
            // Replace changes every occurrence of the placeholder in the text.
            this._message.Text = this._message.Text.Replace("[TOOLSET]", _currentToolsetName);
        }
        
        private void Uninstall_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.UIElementCollection children = this._toolsetList.Children;
            foreach (object obj in children) {
                RadioButton _radioButton = (obj as System.Windows.Controls.RadioButton);
                if ((_radioButton != null)) {
                    // IsChecked is a nullable bool because radio buttons can be three-state, so
                    // only an explicit true counts.
                    bool? _isChecked = ((bool?)(_radioButton.GetValue(RadioButton.IsCheckedProperty)));
                    if (_isChecked != null && _isChecked == true) {
                        string _toolsetName = ((string)(_radioButton.GetValue(RadioButton.ContentProperty)));
                        this._selectedToolset = ToolsetManager.GetToolset(_toolsetName);
                        // Stops at the first checked button; the shared group means there is no
                        // other.
                        break;
                    }
                }
            }
            // DialogResult is true even when nothing was checked, so the caller must test
            // SelectedToolset for null. Setting DialogResult only works for a window opened with
            // ShowDialog.
            this.DialogResult = true;
            this.Close();
        }
    }
}
