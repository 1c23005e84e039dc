namespace SDKManager.Converters
{
    using System;
    using System.Windows.Data;
    using System.Windows.Controls;

    [ValueConversion(typeof(Int32), typeof(String))]
    public class ItemsCountToEnableConverter : IValueConverter
    {
        /// <summary>
        ///  Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>bool.TrueString: If Result Items Count for the XmlDataProvider greater then 1, if not bool.FalseString. </returns>
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return bool.TrueString;
            }

            // Returns strings, not booleans. A null value counts as enabled; any value that isn't
            // a boxed Int32 makes this cast throw.
            int count = (int)value;
            // Example: 0 or 1 items give False, 2 or more give True.
            if (count <= 1)
            {
                return bool.FalseString;
            }

            return bool.TrueString;
        }

        /// <summary>
        /// ConvertBack is not Implemented because it's not needed for this simple converter.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
