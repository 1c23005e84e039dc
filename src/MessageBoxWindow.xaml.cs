/*
 * A message dialog whose text, icon and buttons are chosen by the caller. The constructors fill
 * either the single message text block or a stack of text blocks, one per message.
 * SetIconAndButtons then loads an icon resource and adds buttons built by CreateButton. Each
 * button handler sets DialogResult: true for OK, Yes and Continue, and false for No and Cancel.
 */
namespace SDKManager
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for MessageBoxWindow.xaml
    /// </summary>
    public partial class MessageBoxWindow : Window
    {
        public MessageBoxWindow()
        {
            InitializeComponent();
        }

        public MessageBoxWindow(String title, String message, MessageBoxButton buttonsType, IconType iconType)
        {
            InitializeComponent();
            this.Title = " " + title;
            this._messageTextBlock.Text = message;
            this.SetIconAndButtons(buttonsType, iconType);
        }

        public MessageBoxWindow(String title, String[] messages, MessageBoxButton buttonsType, IconType iconType)
        {
            InitializeComponent();
            this.Title = " " + title;
            // Clears whatever the XAML placed in the panel so that only the given messages show,
            // one TextBlock per array entry. A null array throws in the foreach.
            this._messageStackPanel.Children.Clear();

            foreach (String message in messages)
            {
                TextBlock tbl = new TextBlock();
                tbl.Text = message;
                this._messageStackPanel.Children.Add(tbl);
            }

            this.SetIconAndButtons(buttonsType, iconType);
        }

        /// <summary>
        /// Information and Warning load an image resource from this window. Any other icon type
        /// leaves the image without a source and sets its margin to zero, so no spacing remains
        /// around it.
        /// </summary>
        private void SetIconAndButtons(MessageBoxButton buttonsType, IconType iconType)
        {
            switch (iconType)
            {
                case IconType.Information:
                    this._icon.Source = (ImageSource)this.FindResource("infoIcon");
                    break;
                case IconType.Warning:
                    this._icon.Source = (ImageSource)this.FindResource("warningIcon");
                    break;
                default:
                    Thickness zeroMargin = new Thickness(0);
                    this._icon.SetValue(FrameworkElement.MarginProperty, zeroMargin);
                    break;
            }

            // Buttons are appended in order, so Yes comes before No and Continue before Cancel. A
            // buttons value with no matching case adds no button at all.
            switch (buttonsType)
            {
                case MessageBoxButton.OK:
                    _buttonsStackPanel.Children.Add(CreateButton((String)Application.Current.FindResource("MessageBoxOK"), Ok_Clicked));
                    break;
                case MessageBoxButton.YesNo:
                    _buttonsStackPanel.Children.Add(CreateButton((String)Application.Current.FindResource("MessageBoxYes"), Yes_Clicked));
                    _buttonsStackPanel.Children.Add(CreateButton((String)Application.Current.FindResource("MessageBoxNo"), No_Clicked));
                    break;
                case MessageBoxButton.ContinueCancel:
                    _buttonsStackPanel.Children.Add(CreateButton((String)Application.Current.FindResource("MessageBoxContinue"), Continue_Clicked));
                    _buttonsStackPanel.Children.Add(CreateButton((String)Application.Current.FindResource("MessageBoxCancel"), Cancel_Clicked));
                    break;
            }
        }

        /// <summary>
        /// Has the same signature as RoutedEventHandler, so CreateButton can wrap any of the
        /// handler methods into one.
        /// </summary>
        private delegate void ClickHandlerDelegate(object sender, RoutedEventArgs e);

        /// <summary>
        /// Builds a button 20 units high with 10 units of margin on each side, and wires the given
        /// click handler.
        /// </summary>
        private Button CreateButton(String buttonText, ClickHandlerDelegate clickEventHandler)
        {
            Button button = new Button();
            button.Content = buttonText;
            button.Height = 20;
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(10, 0, 10, 0));
            button.Click += new RoutedEventHandler(clickEventHandler);

            return button;
        }

        #region event handlers
        /// <summary>
        /// Setting DialogResult on a window opened with ShowDialog closes it, and the value becomes
        /// ShowDialog's return value.
        /// </summary>
        void Ok_Clicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        void Yes_Clicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        void No_Clicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        void Continue_Clicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        #endregion event handlers
    }
}
