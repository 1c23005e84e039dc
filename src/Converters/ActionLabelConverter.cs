/*
 * Chooses the action text for a toolset component. It gives an uninstall label when the component
 * is installed and may be uninstalled, otherwise an install label, each taken from the component
 * or from application resources.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace SDKManager.Converters
{
    public class ActionLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ToolsetManagement.Core.ToolsetComponent currentToolsetComponent = value as ToolsetManagement.Core.ToolsetComponent;
            string label = null;

            // IsInstalled must be exactly true, so false or null leads to the install label. A
            // component's own non-empty label wins over the InstallText or UninstallText resource.
            if ((currentToolsetComponent.IsInstalled == true) && (currentToolsetComponent.CanUninstall))
            {
                label = !string.IsNullOrEmpty(currentToolsetComponent.GuiLabelUnDo) ? currentToolsetComponent.GuiLabelUnDo : (string)Application.Current.FindResource("UninstallText");
            }
            else
            {
                label = !string.IsNullOrEmpty(currentToolsetComponent.GuiLabelDo) ? currentToolsetComponent.GuiLabelDo : (string)Application.Current.FindResource("InstallText");
            }

            return label;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
