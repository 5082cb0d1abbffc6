/*
 * Checks three rules from the common code. LoginViewModel raises PropertyChanged only when Message
 * gets a new value. RelayCommand asks its rule before running and passes the parameter to its
 * action. A user action restarts the AutoLockTimer's countdown. AutoLockTimer is used through its
 * class name, so its event and timer are shared by every test, and the last test cleans both up.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Brimerel.MIP.Platform.Container;
using Brimerel.MIP.UI.App.WpfUI.Common.AutoLock;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Login;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Brimerel.MIP.UI.App.WpfUI.Tests
{
    /// <summary>
    /// The rules of src/Common that the jobs rest on.
    /// </summary>
    public class CommonRulesTests
    {
        [Fact]
        public void APropertyNotifiesOnlyWhenItsValueChanges()
        {
            TestBackEnd.Load();
            var login = new LoginViewModel(new AuthenticationManager(new FacadeFactory(null).GetLoginFacade(), new EventAggregator()), new WindowsLogin());
            var changed = new List<string>();
            login.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            login.Message = "a";
            login.Message = "a";
            login.Message = "b";

            // Setting "a" twice gives one notification, and "b" gives a second one, so two entries
            // in all.
            Assert.Equal(new[] { "Message", "Message" }, changed);
        }

        [Fact]
        public void ACommandRunsWhereItsRuleAllows()
        {
            object received = null;
            // With the rule p > 0, parameter 0 is refused and 1 is allowed. A command built
            // without a rule allows any parameter, even null.
            var command = new RelayCommand(p => received = p, p => (int)p > 0);

            Assert.False(command.CanExecute(0));
            Assert.True(command.CanExecute(1));
            Assert.True(new RelayCommand(_ => { }).CanExecute(null));
            command.Execute(1);
            Assert.Equal(1, received);
        }

        [Fact]
        public void UserActionRestartsTheAutoLockCount()
        {
            var locked = new ManualResetEventSlim();
            EventHandler onElapsed = (s, e) => locked.Set();
            AutoLockTimer.Elapsed += onElapsed;
            try
            {
                // The count is 800 ms and the user action comes at 500 ms, so the lock is due at
                // about 1300 ms. The wait that ends near 1000 ms must see nothing, and the 5000 ms
                // wait leaves room for a slow timer.
                AutoLockTimer.Start(TimeSpan.FromMilliseconds(800));
                Thread.Sleep(500);
                AutoLockTimer.RegisterUserAction();

                // 1000 ms after the start, but only 500 ms after the user's action.
                Assert.False(locked.Wait(500));
                Assert.True(locked.Wait(5000));
            }
            finally
            {
                // The handler is removed and the timer stopped even when an assertion fails, since
                // both are static and would otherwise reach later tests.
                AutoLockTimer.Elapsed -= onElapsed;
                AutoLockTimer.Stop();
            }
        }
    }
}
