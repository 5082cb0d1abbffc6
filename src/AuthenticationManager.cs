/*
 * Wraps a login facade to fetch the User for given login details, and reads the names of the
 * current Windows account and of the thread's platform user. Exceptions the facade reports through
 * ExceptionCaught are rethrown from inside its event handler, so they surface in whatever code
 * raised that event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.UI.App.WpfUI.Views;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using System.Security.Principal;
using System.Security.AccessControl;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Login;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class AuthenticationManager
    {
        #region Properties
        private readonly ILoginFacade _loginFacade;
        private readonly IEventAggregator _eventAggregator;
        public string WindowsLoginUserName { get { return GetUserName(WindowsIdentity.GetCurrent().Name); } }
        public string WindowsLoginDomain { get { return GetDomain(WindowsIdentity.GetCurrent().Name); } }
        public string WindowsLoginName { get { return WindowsIdentity.GetCurrent().Name; } }
        #endregion

        #region Construction
        public AuthenticationManager(ILoginFacade loginFacade, IEventAggregator eventAggregator)
        {
            _loginFacade = loginFacade;
            _loginFacade.ExceptionCaught += (s, e) => { throw (e.Exception); };
            _eventAggregator = eventAggregator;
        } 
        #endregion

        #region Methods

        public static string GetCurrentUserName()
        {
            try
            {
                // Any failure, such as a principal whose identity is not a PlatformIdentity or a
                // null User, yields the resource text for an unknown user instead.
                return ((PlatformIdentity)Thread.CurrentPrincipal.Identity).User.DisplayName;
            }
            catch (Exception)
            {
                return Resources.App_WpfUI.AuthenticationManagerUserNameUnkown;
            }
        }

        // Throws NotConnectedException when user/server is not connected.
        public async Task<User> DoLogin(UserLoginInfo loginInfo, bool isDdeVersion)
        {
            User user = await _loginFacade.GetUser(loginInfo);
            
            if (user != null)
            {
                // For this version the security keys are updated first and the user is then
                // fetched again, so the returned object carries the updated keys; a null user is
                // returned unchanged.
                if (isDdeVersion)
                {
                    await WindowsLogin.UpdateUserSecurityKeys(_loginFacade, user);
                    
                    user = await _loginFacade.GetUser(loginInfo);
                }

                
            }
            return user;
        }

        public string GetDomain(string domainName)
        {
            return domainName.Split(new char[] { '\\' })[0];
        }

        public string GetUserName(string domainName)
        {
            return domainName.Split(new char[] { '\\' })[1];
        }

        #endregion
    }
}
