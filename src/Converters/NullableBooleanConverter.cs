namespace SDKManager.Converters
{
    using System;
    using System.Windows.Data;

    [ValueConversion(typeof(Nullable<Boolean>), typeof(String))]
    public class NullableBooleanConverter : IValueConverter
    {
        /// <summary>
        ///  Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>bool.TrueString if the Object is not null and has true value, if not bool.FalseString. </returns>

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
			if (value == null)
			{
				return bool.FalseString;
			}

            // Parses the text form, so a Boolean true and the string "true" in any letter case
            // both give True.
            if (bool.TryParse(value.ToString(), out bool bValue))
			{
                if (bValue == false)
                {
                    return bool.FalseString;
                }
                else
                {
                    return bool.TrueString;
                }
			}

			// Text that isn't a Boolean, such as "yes" or "1", gives False, the same as null.
			return bool.FalseString;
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
