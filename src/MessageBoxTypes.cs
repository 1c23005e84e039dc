/*
 * Defines the icon and button choices a message box window can be given.
 */
namespace SDKManager
{
    public enum IconType
    {
        Information,
        Warning,
        NoIcon
    }

    public enum MessageBoxButton
    {
        OK,
        YesNo,
        ContinueCancel
    }
}
