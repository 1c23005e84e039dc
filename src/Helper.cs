/*
 * Substring search helpers with optional case folding, usable on a single string, a list or an
 * array.
 */
namespace SDKManager
{
    using System.Collections.Generic;

    public static class Helper
    {
        /// <summary>
        /// Returns true as soon as any element contains the text. An empty list gives false, and an
        /// empty search text matches any element.
        /// </summary>
        public static bool Contains(this List<string> strList, string str, bool ignoreCase)
        {
            foreach (string curr in strList)
            {
                if (curr.Contains(str, ignoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool Contains(this string[] strList, string str, bool ignoreCase)
        {
            foreach (string curr in strList)
            {
                if (curr.Contains(str, ignoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool Contains(this string str, string searchText, bool ignoreCase)
        {
            if (ignoreCase)
            {
                // Both strings are lowercased with the current culture before an ordinal substring
                // test.
                string searchString = searchText.ToLower();
                string checkString = str.ToLower();
                return checkString.Contains(searchString);
            }
            else
            {
                return str.Contains(searchText);
            }
        }
    }

}
