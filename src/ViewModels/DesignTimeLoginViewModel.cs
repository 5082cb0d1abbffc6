/*
 * Supplies fixed sample data so a login form can render in the designer without a back end: a
 * preset user name and message, login enabled, and a command whose action does nothing. It has no
 * base type and raises no change notifications, so values set later are not pushed to bindings.
 */
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    public class DesignTimeLoginViewModel
    {
        private RelayCommand _loginCommand;

        private string _userName = "Timmy Brimerel";

        public DesignTimeLoginViewModel()
        {
            LoginEnabled = true;
            _loginCommand = new RelayCommand(o => { });
            Message = "Is there some error?";
        }

        public string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                _userName = value;
            }
        }

        public string Password { get; set; }

        public RelayCommand LoginCommand
        {
            get { return _loginCommand; }
        }

        public bool LoginEnabled { get; set; }

        public string Message { get; set; }
    }
}
