/*
 * Turns an image name bound from the UI into a relative path to its 24x24 PNG under
 * Resources\Images.
 */
using System;
using System.Windows.Data;

namespace SDKManager.Converters
{
    public class ImageSourceConverter : IValueConverter
    {
        private string _formatImageSource = @"Resources\Images\{0} 24x24.{1}";
        private const string _defaultValue = "bullet-black";
        
        public object Convert(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            string sourceValue = value as string;
            // The enum prints as its name, so "folder" becomes "Resources\Images\folder
            // 24x24.PNG". A null or non-string value leaves the name blank.
            return string.Format(_formatImageSource, sourceValue, ImageType.PNG);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private enum ImageType
        {
            PNG,
            JPG
        };
    }
}
