using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Brimerel.MIP.UI.App.WpfUI.Views
{
    // NotificationControl
    // Description: Control for displaying notifications
    public partial class NotificationControl : UserControl
    {
        // Constructor
        // Description: Constructor
        public NotificationControl()
        {
            InitializeComponent();
        }

        // NotificationOverlay_IsVisibleChanged
        // Description: execute when notification overlay is changed.
        private void NotificationOverlay_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The "as" cast gives null if the handler is attached to something other than a
            // ContentControl, and the next line would then throw.
            var obj = sender as ContentControl;
            // The storyboard runs only when the overlay becomes visible, not when it is hidden.
            if (obj.IsVisible)
            {
                ((Storyboard)FindResource("VisibilityChanges")).Begin();
            }
        }
    }
}
