using System.Windows;
using System.Windows.Input;

namespace Brimerel.MIP.UI.App.WpfUI.Common.AutoLock
{
    /// <summary>
    /// Tells AutoLockTimer about every key press, mouse click and mouse move on a window.
    /// </summary>
    public class UserActionTracker
    {
        public UserActionTracker(Window window)
        {
            window.PreviewKeyDown += OnKeyDown;
            window.PreviewMouseDown += OnMouseAction;
            window.PreviewMouseMove += OnMouseAction;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            AutoLockTimer.RegisterUserAction();
        }

        private void OnMouseAction(object sender, MouseEventArgs e)
        {
            AutoLockTimer.RegisterUserAction();
        }
    }
}
