/*
 * Maps a dotted toolset version to the path of that toolset's ToolsReference.chm, leaving the
 * environment variable unexpanded in the text.
 */
using System;
using System.Windows.Data;

namespace SDKManager.Converters
{
    public class ToolsetReferenceConverter : IValueConverter
    {
        private string _formatLocalReference = @"%BREWMP_TOOLSETS_ALL%\{0}\documentation\ToolsReference.chm";
        private string _formatVersionedPath = @"Toolset {0}.{1} Rev {2}.{3}.{4}";

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string sourceValue = value as string;

            // A null value gives an empty string instead of a path.
            return value == null ? string.Empty : string.Format(_formatLocalReference, ConvertVersionStringToPath(sourceValue));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private string ConvertVersionStringToPath(string version)
        {
            string versionedPath = string.Empty;

            if (version != string.Empty)
            {
                char[] delimiter = new char[] {'.'};
                string[] versionComponents = version.Split(delimiter);
                // Only the first five parts are used, e.g. "1.2.3.4.5" gives "Toolset 1.2 Rev
                // 3.4.5". Fewer parts, or an empty version, give an empty folder, so the result is
                // %BREWMP_TOOLSETS_ALL%\\documentation\ToolsReference.chm.
                versionedPath = versionComponents.Length > 4 ? string.Format(_formatVersionedPath, versionComponents[0], versionComponents[1], versionComponents[2], versionComponents[3], versionComponents[4]) : string.Empty;
            }

            return versionedPath;
        }

    }
}
