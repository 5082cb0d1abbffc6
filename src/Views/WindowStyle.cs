/*
 * Enumerates three window styles; Reset comes first, so it is the default (zero) value.
 */
namespace Brimerel.MIP.UI.App.WpfUI.Views
{
    public enum WindowStyle
    {
        Reset,
        Horizontal,
        Vertical
    }
}
