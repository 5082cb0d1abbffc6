using System.Windows;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.Views
{
    // LoginView
    // Description: Modal window that logs the current Windows user in again
    public partial class LoginView : Window
    {
        // Constructor
        // Description: Constructor which initializes the datacontext
        public LoginView(LoginViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
            // A successful login asks to close; the dialog result tells the caller it succeeded.
            vm.RequestClose += (s, e) => DialogResult = true;
        }
    }
}
