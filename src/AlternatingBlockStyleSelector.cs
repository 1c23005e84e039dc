/*
 * Picks a style for each item container by its position in the owning ItemsControl, alternating
 * between two settable styles.
 */
namespace SDKManager
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class AlternatingBlockStyleSelector : StyleSelector
    {
        public Style DefaultStyle { get; set; }
        public Style AlternateStyle { get; set; }

        public override Style SelectStyle(Object item, DependencyObject container)
        {
            // Alternation follows the item's position in its list; the first item gets
            // AlternateStyle.
            ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(container);
            Int32 index = owner.ItemContainerGenerator.IndexFromContainer(container);
            // Example: indexes 0, 2 and 4 get AlternateStyle, and 1 and 3 get DefaultStyle. An
            // index of -1, for a container that is not found, also gets DefaultStyle, because -1 %
            // 2 is -1 in C#.
            Style selectedStyle = (index % 2 == 0) ? AlternateStyle : DefaultStyle;

            return selectedStyle;
        }
    }
}
