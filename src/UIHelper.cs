using System.Windows;
using System.Windows.Media;

namespace SDKManager
{
    /// <summary>
    /// UIHelper.cs
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Method which walks the visual tree of the WPF application, 
        /// climbing the chain until the desired parent user control type is found
        /// or it is is has reached the root of the visual tree 
        /// </summary>
        public static T FindVisualElementParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject _parentObject = GetParentItem(child);
            // Starts from the parent, so the child itself is never returned even when it is a T.
            T _parent = _parentObject as T;
            // Climbs until a T is found or the root is passed; gives null if no ancestor is a T.
            while (_parent == null && _parentObject != null)
            {
                _parentObject = GetParentItem(_parentObject);
                _parent = _parentObject as T;
            }
            if (_parent != null)
                return _parent;
            return null;
        }

        /// <summary>
        /// Method which returns the DependencyObject for any given element on the visual 
        /// tree at run-time of the WPF application
        /// </summary>
        public static DependencyObject GetParentItem(this DependencyObject child)
        {
            DependencyObject _parent = null;
            if (child != null)
            {
                var contentElement = child as ContentElement;
                if (contentElement != null)
                {
                    // Content elements are outside the visual tree, so their parent comes from
                    // content or logical links first.
                    _parent = ContentOperations.GetParent(contentElement);
                    if (_parent == null)
                    {
                        var fce = contentElement as FrameworkContentElement;
                        if (fce != null)
                            _parent = fce.Parent;
                    }
                }
                if (_parent == null)
                {
                    var fe = child as FrameworkElement;
                    if (fe != null)
                        _parent = fe.Parent;
                }
                // Visual parent as the last resort; for a root element all three give null.
                if (_parent == null) _parent = VisualTreeHelper.GetParent(child);
            }
            return _parent;
        }

    }
}
