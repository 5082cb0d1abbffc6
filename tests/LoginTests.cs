/*
 * Runs logins through a fresh LoginViewModel and AuthenticationManager over the test back end's
 * login facade, and records whether the view model asks to close. The tests cover a successful
 * login of the running Windows account and the refusal of an unknown one. They also cover renewing
 * the security key, reading the current user's name from the thread's principal, and splitting an
 * account name. A last test uses a facade that throws NotConnectedException. The asynchronous
 * logins are waited for by blocking on Result.
 */
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Container;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common.Login;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Brimerel.MIP.UI.App.WpfUI.Tests
{
    /// <summary>
    /// The login as the start and the auto lock run it: LoginViewModel over AuthenticationManager
    /// over the platform's login facade.
    /// </summary>
    public class LoginTests
    {
        private readonly AuthenticationManager _authenticationManager;
        private readonly LoginViewModel _login;
        private bool _closeRequested;

        public LoginTests()
        {
            TestBackEnd.Load();
            _authenticationManager = new AuthenticationManager(new FacadeFactory(null).GetLoginFacade(), new EventAggregator());
            _login = new LoginViewModel(_authenticationManager, new WindowsLogin());
            _login.RequestClose += (s, e) => _closeRequested = true;
        }

        [Fact]
        public void TheCurrentAccountLogsInAndTheLoginCloses()
        {
            // The assertions expect the test back end to know the running Windows account under
            // TestBackEnd.KnownDisplayName.
            var user = _login.DoLoginWithCurrentUser().Result;

            Assert.Equal(TestBackEnd.KnownDisplayName, user.DisplayName);
            Assert.Equal(string.Format(App_WpfUI.LoginLoginOk, TestBackEnd.KnownDisplayName), _login.Message);
            Assert.True(_closeRequested);
            // GetCurrentUserName is static. After the login it gives the logged-in user's display
            // name.
            Assert.Equal(TestBackEnd.KnownDisplayName, AuthenticationManager.GetCurrentUserName());
        }

        [Fact]
        public void AnUnknownAccountIsRefusedAndTheFormIsEnabledAgain()
        {
            // FormEnabled is cleared first, so that the refusal enabling it again can be seen.
            _login.FormEnabled = false;

            var user = _login.DoLogin(new UserLoginInfo { UserDomainName = "LAB\\nobody" }, false).Result;

            Assert.Null(user);
            // The failure message names the account that was tried, LAB\nobody.
            Assert.Equal(string.Format(App_WpfUI.LoginLoginFailed, "LAB\\nobody"), _login.Message);
            Assert.True(_login.FormEnabled);
            Assert.False(_closeRequested);
        }

        [Fact]
        public void TheDrugDiscoveryLoginRenewsTheKeysAndReadsTheUserAgain()
        {
            var info = new UserLoginInfo { UserDomainName = WindowsIdentity.GetCurrent().Name };

            // A plain login gives the initial key "k0". A login with the flag set gives a new key,
            // and a further plain login reads that same key back, which shows the renewal was
            // stored.
            Assert.Equal("k0", _authenticationManager.DoLogin(info, false).Result.SecurityKey);
            var user = _authenticationManager.DoLogin(info, true).Result;

            Assert.NotEqual("k0", user.SecurityKey);
            Assert.Equal(user.SecurityKey, _authenticationManager.DoLogin(info, false).Result.SecurityKey);
        }

        [Fact]
        public void WithoutALoggedInUserTheNameIsUnknown()
        {
            // The principal is replaced by one whose identity is not a PlatformIdentity, so no
            // platform user can be found on this thread.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("someone"), null);

            Assert.Equal(App_WpfUI.AuthenticationManagerUserNameUnkown, AuthenticationManager.GetCurrentUserName());
        }

        [Fact]
        public void AnAccountNameSplitsIntoDomainAndUser()
        {
            // The part before the backslash is the domain, and the part after it is the user name.
            Assert.Equal("LAB", _authenticationManager.GetDomain("LAB\\anna"));
            Assert.Equal("anna", _authenticationManager.GetUserName("LAB\\anna"));
        }

        [Fact]
        public void AnUnreachableBackEndRefusesTheLoginCommandAndEnablesTheFormAgain()
        {
            // This facade throws NotConnectedException from both methods instead of returning a
            // task.
            var login = new LoginViewModel(new AuthenticationManager(new UnreachableLoginFacade(), new EventAggregator()), new WindowsLogin());
            login.FormEnabled = false;

            // The command logs in as the running Windows account, so the failure message names
            // that account. The thrown exception must end as a refusal with the form enabled
            // again.
            login.LoginCommand.Execute(null);

            Assert.Equal(string.Format(App_WpfUI.LoginLoginFailed, WindowsIdentity.GetCurrent().Name), login.Message);
            Assert.True(login.FormEnabled);
        }

        private class UnreachableLoginFacade : ILoginFacade
        {
            public event System.EventHandler<ExceptionCaughtEventArgs> ExceptionCaught;

            public Task<User> GetUser(UserLoginInfo loginInfo)
            {
                throw new NotConnectedException("No back end", null);
            }

            public Task UpdateUserSecurityKeys(User user)
            {
                throw new NotConnectedException("No back end", null);
            }
        }
    }
}
