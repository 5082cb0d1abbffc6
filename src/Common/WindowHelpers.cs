using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    public static class WindowHelpers
    {
        /// <summary>
        /// The window's position and size in screen pixels, e.g. at 150% scaling a window 800
        /// units wide is 1200 pixels wide.
        /// </summary>
        public static Rect GetWindowRect(Window window)
        {
            var rect = new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
            var source = PresentationSource.FromVisual(window);
            if (source != null && source.CompositionTarget != null)
            {
                rect.Transform(source.CompositionTarget.TransformToDevice);
            }

            return rect;
        }
    }
}
