/*
 * Chooses a data template for each item. An XML element whose inner text is exactly "Is Current"
 * gets nameTemplate2, and every other item, including null, gets nameTemplate. Both templates are
 * looked up from the application's main window.
 */
namespace SDKManager
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;

    public class NameTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(Object item, DependencyObject container)
        {
            Window window = Application.Current.MainWindow;

            // In the designer it returns null, so no template is chosen.
            if (DesignerProperties.GetIsInDesignMode(window))
            {
                return null;
            }

            if (item != null)
            {
                XmlElement xmlE = item as XmlElement;

                if (xmlE != null && xmlE.InnerText.Equals("Is Current"))
                {
                    return window.FindResource("nameTemplate2") as DataTemplate;
                }
            }
            return window.FindResource("nameTemplate") as DataTemplate;

        }
    }
}
