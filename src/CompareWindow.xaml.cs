/*
 * Builds a grid that compares class IDs across several platforms, with one column per platform.
 * After the window loads, LoadData adds the columns and fills the rows from CreateItemsSource.
 * That method reads each platform's BMPIds.xml and merges entries by name and numeric ID into rows
 * holding "Yes" or "No" per platform. The default collection view filters rows through
 * SearchFilter, and the text box and checkbox handlers refresh it. LoadingRow colours rows whose
 * platforms disagree, and SaveAs writes the filtered rows to CSV.
 */
namespace SDKManager
{
    using System.Collections.Generic;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows;
    using System.Windows.Controls;
    using System;
    using System.IO;
    using System.Xml;
    using System.ComponentModel;


    using System.Windows.Threading;


    using System.Text;
    using Microsoft.Win32;


    public partial class CompareWindow : Window
    {
        /// <summary>
        /// The list order sets the column order and the index into each row's Values; only the
        /// constructor that takes a list sets this field.
        /// </summary>
        private List<PlatformManagement.Core.Platform> _platformsList;
        private SolidColorBrush highlightBrush = new SolidColorBrush(Colors.Orange);

        public CompareWindow()
        {
            InitializeComponent();
        }
        public CompareWindow(List<PlatformManagement.Core.Platform> platforms)
        {
            InitializeComponent();
            _platformsList = platforms;
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Background priority lets the window finish rendering before the XML files are read
            // and the grid is built.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new LoadDataDelegate(LoadData));
        }

        void LoadData()
        {
            int columnCount = 0;

            // Create columns for platforms to be compared
            foreach (PlatformManagement.Core.Platform obj in _platformsList)
            {
                DataGridTextColumn column = new DataGridTextColumn();
                column.Header = obj.Name;
                // Column i binds to Values[i] of each row, so every row array needs one entry per
                // platform in this same order.
                column.Binding = new Binding(string.Format("Values[{0}]", columnCount));
                _comparisonDataGrid.Columns.Add(column);
                columnCount++;
            }

            // Create data source for DataGrid
            _comparisonDataGrid.ItemsSource = CreateItemsSource();

            // Set selected index to invalid value to avoid first row being selected
            _comparisonDataGrid.SelectedIndex = -1;

            // Create a filter for ItemsSource - this way the search can be done on a subset of the underlying items)
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(_comparisonDataGrid.ItemsSource);
            // Assigning the filter runs SearchFilter over the rows at once; later changes need an
            // explicit Refresh.
            collectionView.Filter = SearchFilter;
        }

        /// <summary>
        /// Filter the items displayed on the grid, based on the search text. 
        /// </summary>
        private bool SearchFilter(Object item)
        {
            if (_filterTextBox == null && _showOnlyDiffsCheckBox == null)
            {
                return true;
            }

            // With empty text, an unchecked box shows all rows and a checked box shows only rows
            // with differences. Non-empty text requires Contains, plus HasDifference when checked.
            // An indeterminate (null) box hides every row when the text is empty and acts as
            // unchecked otherwise. Items that are not PlatformClassId are hidden.
            bool shouldDisplay = false;
            string str = _filterTextBox.Text;
            PlatformClassId classIdObj = item as PlatformClassId;
            if (classIdObj != null)
            {
                if (string.IsNullOrEmpty(str))
                {
                    if (_showOnlyDiffsCheckBox.IsChecked==false && _showOnlyDiffsCheckBox.IsChecked != null)
                    {
                        shouldDisplay = true;
                    }
                    else if (_showOnlyDiffsCheckBox.IsChecked == true 
                        && _showOnlyDiffsCheckBox.IsChecked != null
                        && classIdObj.HasDifference())
                    {
                        shouldDisplay = true;
                    }
                }
                else
                {
                    if (_showOnlyDiffsCheckBox.IsChecked == true && _showOnlyDiffsCheckBox.IsChecked != null)
                    {
                        if (classIdObj.Contains(str) && classIdObj.HasDifference())
                        {
                            shouldDisplay = true;
                        }
                    }
                    else if (classIdObj.Contains(str))
                    {
                        shouldDisplay = true;
                    }
                }
            }

            return shouldDisplay;
        }

        /// <summary>
        /// Create the list of classids, and their occurences in each of the platforms. 
        /// "No" implies that classid is not available in that platform
        /// "Yes" implies that classid exists in that platform
        /// </summary>
        /// <returns>List of PlatformClassId objects</returns>
        private List<PlatformClassId> CreateItemsSource()
        {
            List<PlatformClassId> platformClassIdList = new List<PlatformClassId>();

            // With fewer than two platforms nothing is compared, and the grid receives an empty
            // list.
            if (_platformsList.Count > 1)
            {
                // A scratch row reused for each new class ID; its contents are copied into a fresh
                // array below, so rows never share it.
                string[] listValues = new string[_platformsList.Count];
                int indx = 0;

                foreach (PlatformManagement.Core.Platform platform in _platformsList)
                {
                    // A platform without this file adds no rows and stays "No" in every row. indx
                    // still advances at the end of the loop, so later platforms keep their column.
                    FileInfo bmpIdXmlFileInfo = new FileInfo(Path.Combine(platform.DirectoryPath, @"documentation\BMPIds.xml"));
                    if (bmpIdXmlFileInfo.Exists)
                    {
                        XmlDocument bmpIdXmlDocument = new XmlDocument();
                        // With no resolver, external DTDs and entities referenced by the file are
                        // not fetched.
                        bmpIdXmlDocument.XmlResolver = null;
                        try
                        {
                            // On a load failure the empty document matches no nodes, so that
                            // platform adds nothing and every row shows "No" for it; a warning
                            // names the file and the error.
                            bmpIdXmlDocument.Load(bmpIdXmlFileInfo.FullName);
                        }
                        catch (Exception ex)
                        {
                            MessageBoxWindow warning = new MessageBoxWindow(platform.Name, new string[] { bmpIdXmlFileInfo.FullName, ex.Message }, MessageBoxButton.OK, IconType.Warning);
                            warning.Owner = this;
                            warning.ShowDialog();
                        }
                        XmlNodeList bmpIdXmlNodeList = bmpIdXmlDocument.SelectNodes("/BMPINFO/BrewHeaderDataList/BMPId");
                        foreach (XmlNode node in bmpIdXmlNodeList)
                        {
                            string className = node.Attributes["name"].Value;
                            string classValue = node.Attributes["value"].Value;
                            string classFamily = node.Attributes["family"].Value;
                            string classSubFamily = node.Attributes["subfamily"].Value;
                            // The first two characters, such as "0x", are dropped and the rest is
                            // read as hex, so "0xAB" and "0x00ab" both give 171 and count as the
                            // same ID.
                            int classidValue = Int32.Parse(classValue.Substring(2), System.Globalization.NumberStyles.HexNumber);

                            // A row matches when the names are equal ignoring case and the numeric
                            // IDs are equal. Each call scans every existing row and reparses its
                            // ID.
                            PlatformClassId matchingClassid = platformClassIdList.Find(obj =>
                                        {
                                            int objclassidValue = Int32.Parse(obj.ClassId.Substring(2), System.Globalization.NumberStyles.HexNumber);
                                            if (string.Compare(obj.Name, className, true) == 0 && classidValue == objclassidValue)
                                                return true;
                                            else
                                                return false;
                                        });

                            if (matchingClassid == null)
                            {
                                // In a new row, every platform starts as "No" and only the current
                                // one is "Yes"; e.g. with three platforms, a class first seen in
                                // platform 1 gives {No, Yes, No}.
                                for (int i = 0; i < _platformsList.Count; i++)
                                {
                                    listValues[i] = "No";
                                }
                                listValues[indx] = "Yes";

                                PlatformClassId addnlClassId = new PlatformClassId();
                                addnlClassId.Name = className;
                                addnlClassId.ClassId = classValue;

                                addnlClassId.Families = new List<string>();
                                // Empty family or subfamily values are left out of a new row,
                                // while the merge branch below appends them as read.
                                if (!string.IsNullOrEmpty(classFamily))
                                {
                                    addnlClassId.Families.Add(classFamily);
                                }

                                addnlClassId.SubFamilies = new List<string>();
                                if (!string.IsNullOrEmpty(classSubFamily))
                                {
                                    addnlClassId.SubFamilies.Add(classSubFamily);
                                }

                                addnlClassId.Values = new string[_platformsList.Count];
                                for (int i = 0; i < _platformsList.Count; i++)
                                {
                                    addnlClassId.Values[i] = listValues[i];
                                }

                                platformClassIdList.Add(addnlClassId);
                            }
                            else
                            {
                                matchingClassid.Families.Add(classFamily);
                                matchingClassid.SubFamilies.Add(classSubFamily);
                                // Seeing the same class in platform 2 later turns {No, Yes, No}
                                // into {No, Yes, Yes}.
                                matchingClassid.Values[indx] = "Yes";
                            }
                        }
                    }
                    indx++;
                }
            }

            foreach (PlatformClassId platformClassIdObj in platformClassIdList)
            {
                // Duplicates are removed only after all platforms are merged, because the merge
                // branch appends without checking.
                PlatformClassId.RemoveDuplicates(platformClassIdObj.Families);
                PlatformClassId.RemoveDuplicates(platformClassIdObj.SubFamilies);
            }

            return platformClassIdList;
        }

        void CloseButton_Clicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void comparisonDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            PlatformClassId rowData = e.Row.DataContext as PlatformClassId;
            bool rowShouldBeHighlighted = false;

            if (rowData != null)
            {
                // Adjacent values are compared ignoring case, and any change marks the row. This
                // amounts to the values not all being equal, e.g. {Yes, Yes, No} is highlighted.
                string rowValue1 = rowData.Values[0];

                for (int i = 1; i < rowData.Values.Length; i++)
                {
                    if (String.Compare(rowValue1, rowData.Values[i], true) != 0)
                    {
                        rowShouldBeHighlighted = true;
                    }
                    rowValue1 = rowData.Values[i];
                }

                if (rowShouldBeHighlighted)
                {
                    e.Row.Background = highlightBrush;
                }
                else
                {
                    // Rows can be reused for other items, so an unhighlighted row must have its
                    // background set back explicitly. Even indexes get RowBackground and odd ones
                    // get AlternatingRowBackground.
                    if (e.Row.GetIndex() % 2 == 0)
                    {
                        e.Row.Background = _comparisonDataGrid.RowBackground;
                    }
                    else
                    {
                        e.Row.Background = _comparisonDataGrid.AlternatingRowBackground;
                    }
                }
            }
        }

        void FilterTextChanged(object sender, TextChangedEventArgs e)
        {
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(_comparisonDataGrid.ItemsSource);
            // Refresh reruns SearchFilter over all rows, so the grid reflects the new text at
            // once.
            collectionView.Refresh();
        }

        void ShowOnlyDiffs_Clicked(object sender, RoutedEventArgs e)
        {
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(_comparisonDataGrid.ItemsSource);
            // The checkbox state is read inside SearchFilter, so a refresh is all that is needed.
            collectionView.Refresh();
        }

        void SaveAs_Clicked(object sender, RoutedEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "Platform Comparison";
            fileDialog.DefaultExt = ".csv";
            fileDialog.Filter = "CSV (Comma delimited)|*.csv";

            Nullable<bool> result = fileDialog.ShowDialog();
            if (result == true)
            {
                string filename = fileDialog.FileName;
                ICollectionView collectionView = CollectionViewSource.GetDefaultView(_comparisonDataGrid.ItemsSource);
                System.Collections.IEnumerable collection = collectionView.SourceCollection;

                // FileMode.Create overwrites an existing file, and Encoding.UTF8 writes a byte
                // order mark at the start.
                using (FileStream fileStream = new FileStream(filename, FileMode.Create))
                {
                    using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                    {
                        foreach (DataGridColumn column in _comparisonDataGrid.Columns)
                        {
                            // Each header is followed by a comma, so the header line ends with a
                            // trailing comma.
                            writer.Write("{0},",column.Header);
                        }
                        writer.WriteLine();

                        // SourceCollection holds every row in its original order. Contains on the
                        // view keeps only rows that pass the filter, and these are written in
                        // source order rather than any sort applied in the grid.
                        foreach (PlatformClassId classIdObj in collection)
                        {
                            if (collectionView.Contains(classIdObj))
                            {
                                writer.WriteLine(classIdObj.ToString());
                            }
                        }
                    }
                }
            }
        }

        private delegate void LoadDataDelegate();
    }
}
