namespace SDKManager
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class AlternatingBlockStyleSelector : StyleSelector
    {
        private Boolean isAlternate = true;

        public Style DefaultStyle { get; set; }
        public Style AlternateStyle { get; set; }

        public override Style SelectStyle(Object item, DependencyObject container)
        {
            // Alternation follows call order, not item position; the first call returns
            // AlternateStyle.
            Style selectedStyle = (isAlternate) ? AlternateStyle : DefaultStyle;
            isAlternate = !isAlternate;

            return selectedStyle;
        }
    }
}
