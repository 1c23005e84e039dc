namespace SDKManager
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public class CloseableExpander : Expander
    {
        /// <summary>
        /// Registers the bubbling CloseExpander event and points the default style key at this
        /// type, so the theme must supply a CloseableExpander style.
        /// </summary>
        static CloseableExpander()
        {
            CloseExpanderEvent = EventManager.RegisterRoutedEvent("CloseExpander", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CloseableExpander));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CloseableExpander), new FrameworkPropertyMetadata(typeof(CloseableExpander)));
        }

        public static readonly RoutedEvent CloseExpanderEvent;

        public event RoutedEventHandler CloseExpander
        {
            add
            {
                this.AddHandler(CloseExpanderEvent, value);
            }
            remove
            {
                this.RemoveHandler(CloseExpanderEvent, value);
            }
        }

        public override void OnApplyTemplate()
        {
            // Find the header toggle button and hook up its close button once it is loaded
            base.OnApplyTemplate();
            // The template must name a ToggleButton "HeaderSite"; if it does not, this line throws
            // a null reference.
            ToggleButton myToggle = Template.FindName("HeaderSite", this) as ToggleButton;
            // The close button lives inside the toggle's own template, which is applied later, so
            // the lookup waits for Loaded. Loaded can fire again, so the Click handler is removed
            // before it is added.
            myToggle.Loaded += new RoutedEventHandler(toggleButton_Loaded);
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            // Raises the event with this expander as its source, so handlers further up the tree
            // can tell which expander asked to close.
            this.RaiseEvent(new RoutedEventArgs(CloseExpanderEvent, this));
        }

        private void toggleButton_Loaded(object sender, RoutedEventArgs e)
        {
            ToggleButton toggleButton = sender as ToggleButton;
            Button closeButton = toggleButton.Template.FindName("PART_Close", toggleButton) as Button;
            if (null != closeButton)
            {
                closeButton.Click -= new RoutedEventHandler(closeButton_Click);
                closeButton.Click += new RoutedEventHandler(closeButton_Click);
            }
        }
    }
}
