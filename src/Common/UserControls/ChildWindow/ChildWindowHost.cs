using System;
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common.UserControls.ChildWindow
{
    /// <summary>
    /// Shows its Content in a window owned by the host's window: setting Content opens the window,
    /// setting it to null closes it, and the user closing the window sets Content back to null.
    /// </summary>
    public class ChildWindowHost : FrameworkElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content",
            typeof(ChildWindowContent),
            typeof(ChildWindowHost),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnContentChanged));

        private Window _window;

        public ChildWindowContent Content
        {
            get { return (ChildWindowContent)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var host = (ChildWindowHost)d;
            host.CloseWindow();
            if (e.NewValue != null)
            {
                host.OpenWindow((ChildWindowContent)e.NewValue);
            }
        }

        private void OpenWindow(ChildWindowContent content)
        {
            _window = new Window
            {
                Title = content.WindowTitle,
                Content = content.WindowContent,
                MinHeight = content.WindowMinHeight,
                MinWidth = content.WindowMinWidth,
                Owner = Window.GetWindow(this),
                ShowInTaskbar = false
            };
            _window.WindowStartupLocation = _window.Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            if (content.WindowHeight > 0)
            {
                _window.Height = content.WindowHeight;
            }

            if (content.WindowWidth > 0)
            {
                _window.Width = content.WindowWidth;
            }
            else if (content.WindowHeight <= 0)
            {
                _window.SizeToContent = SizeToContent.WidthAndHeight;
            }

            if (content.UseStyle)
            {
                _window.WindowStyle = content.WindowStyle;
            }

            _window.Closed += OnWindowClosed;
            _window.Show();
        }

        /// <summary>
        /// The view is taken out of the window, so it can be shown again elsewhere.
        /// </summary>
        private void CloseWindow()
        {
            if (_window == null)
            {
                return;
            }

            var window = _window;
            _window = null;
            window.Closed -= OnWindowClosed;
            window.Close();
            window.Content = null;
        }

        /// <summary>
        /// SetCurrentValue keeps the binding, so the null reaches the view model.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            _window.Content = null;
            _window = null;
            SetCurrentValue(ContentProperty, null);
        }
    }
}
