using System.Windows;
using System.Windows.Controls;

namespace Brimerel.MIP.UI.App.WpfUI.Views
{
    // NotificationDialogWindow
    // Description: Dialog to display notifications
    public partial class NotificationDialogWindow : Window
    {
        // Constructor
        // Description: Constructor
        public NotificationDialogWindow()
        {
            InitializeComponent();
        }

        // Constructor
        // Description: Constructor which intializes the datacontext
        public NotificationDialogWindow(UserControl content)
        {
            // The window shares the hosted control's data context so bindings in both resolve
            // against the same object.
            InitializeComponent();
            DataContext = content.DataContext;
            DynamicContent.Content = content;
        }

        // SetContent
        // Description: sets  the datacontext
        public void SetContent(UserControl content)
        {
            // Swapping content also swaps the data context; UpdateLayout forces a layout pass so
            // the new content is measured at once.
            DataContext = content.DataContext;
            DynamicContent.Content = content;
            UpdateLayout();
        }
    }
}
