/*
 * Starts the WPF program, or hands its files to an instance already running and ends. Otherwise it
 * hosts a channel that opens forwarded files as sessions on the UI thread. It then shows the
 * splash screen, runs the bootstrapper, logs in the current Windows user, preloads the modules,
 * loads the recent sessions and shows the shell. Once the shell is up, closing asks the modules
 * first, and AutoLockTimer's Elapsed locks the window until a login succeeds.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommonServiceLocator;
using DevExpress.Xpf.Core;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Container;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.AutoLock;
using Brimerel.MIP.UI.App.WpfUI.Common.Login;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI
{
    /// <summary>
    /// The start: one instance, splash screen, bootstrapper, login, module preload and the shell;
    /// then the close and the auto lock.
    /// </summary>
    public partial class App : Application
    {
        private ApplicationExceptionHandler _exceptionHandler;
        private ServiceHost _communicatorHost;
        private Bootstrapper _bootstrapper;
        private IEventAggregator _eventAggregator;
        private IFacadeFactory _facadeFactory;
        private ModuleManager _moduleManager;
        private AuthenticationManager _authenticationManager;
        private Shell _shell;

        /// <summary>
        /// Async void, so each await hands the UI thread back to the dispatcher, and the rest of
        /// startup runs on it afterwards.
        /// </summary>
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            _exceptionHandler = new ApplicationExceptionHandler();

            // A running instance takes this launch's files, and this launch ends.
            if (ProcessCommunicatorChannel.TryPassArguments(e.Args.Select(Path.GetFullPath).ToArray()))
            {
                Shutdown();
                return;
            }

            // Dispatcher.Invoke runs each open on the UI thread, where the main view model lives,
            // and waits for it.
            _communicatorHost = ProcessCommunicatorChannel.Host(files => Dispatcher.Invoke(() =>
            {
                foreach (var file in files)
                {
                    _bootstrapper.GetMainVieModel().OpenSession(file);
                }
            }));

            var backEndInformation = BackEnd.Information;
            // The splash gets true only when the back end reports the Drug application version.
            var splash = new Views.SplashScreen(backEndInformation.ApplicationVersion == ApplicationVersion.Drug);
            splash.Show();

            // FromCurrentSynchronizationContext must be called here on the UI thread, before any
            // await, so the bootstrapper can schedule work back onto that thread.
            _bootstrapper = new Bootstrapper(TaskScheduler.FromCurrentSynchronizationContext(), BackEnd.Log, backEndInformation, BackEnd.Authorization);
            _bootstrapper.ModuleLoadedEvent += (s, text) => splash.AddUpdate(text);
            _bootstrapper.Run();

            // These services are read from the service locator only after the bootstrapper has
            // run.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _facadeFactory = ServiceLocator.Current.GetInstance<IFacadeFactory>();
            _moduleManager = ServiceLocator.Current.GetInstance<ModuleManager>();
            _exceptionHandler.SetLog(BackEnd.Log);
            _exceptionHandler.SetEventAggregator(_eventAggregator);
            // This one manager serves both the startup login and every later login from Lock,
            // through CreateLoginViewModel.
            _authenticationManager = new AuthenticationManager(_facadeFactory.GetLoginFacade(), _eventAggregator);

            // A null user means the current Windows account could not log in, and the program ends
            // after the message.
            var user = await CreateLoginViewModel().DoLoginWithCurrentUser();
            if (user == null)
            {
                splash.Close();
                DXMessageBox.Show(string.Format(App_WpfUI.UserCouldntLogIn, _authenticationManager.WindowsLoginName), App_WpfUI.UserCouldntLogInCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
                return;
            }

            // The user is published before the modules preload.
            _eventAggregator.GetEvent<UserLoggedIn>().Publish(user);

            _moduleManager.PreLoadingEvent += (s, text) => splash.AddUpdate(text);
            _moduleManager.DoPreload();

            _shell = _bootstrapper.GetShell();
            // The first launch's files open once the recent sessions have loaded.
            _bootstrapper.GetMainVieModel().SetSessionsToBeOpened(e.Args.ToList());
            _facadeFactory.GetSessionBrowserFacade().LoadRecentSessions();

            await splash.HasUpdates();
            splash.Close();

            // MainWindow and OnMainWindowClose are set only now, so closing the shell ends the
            // program.
            MainWindow = _shell;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            _shell.Closing += Shell_Closing;
            _shell.Closed += Shell_Closed;
            // Elapsed comes on a thread-pool thread, and Lock shows a dialog, so it must run
            // through the dispatcher.
            AutoLockTimer.Elapsed += (s, args) => Dispatcher.Invoke(Lock);
            _shell.Show();
            KeepAlive.KeepAlive.Start(_shell);
        }

        /// <summary>
        /// Each login gets a new view model and WindowsLogin, but the same authentication manager.
        /// </summary>
        private LoginViewModel CreateLoginViewModel()
        {
            return new LoginViewModel(_authenticationManager, new WindowsLogin());
        }

        /// <summary>
        /// A module that refuses keeps the window open; otherwise the rest is told the program
        /// closes.
        /// </summary>
        private void Shell_Closing(object sender, CancelEventArgs e)
        {
            if (!_moduleManager.CanClose())
            {
                e.Cancel = true;
                return;
            }

            _eventAggregator.GetEvent<ApplicationClosing>().Publish(null);
        }

        private void Shell_Closed(object sender, EventArgs e)
        {
            // Stopping the timer keeps Lock from firing after the shell is gone, and closing the
            // host stops forwarded files from reaching this instance.
            AutoLockTimer.Stop();
            _communicatorHost.Close();
            KeepAlive.KeepAlive.Stop(_shell);
        }

        /// <summary>
        /// Shows the login until it closes itself on a successful login, then counts again.
        /// </summary>
        private void Lock()
        {
            // The window stays locked until a login succeeds.
            while (new LoginView(CreateLoginViewModel()) { Owner = _shell }.ShowDialog() != true)
            {
            }

            // This relies on the successful login having left a PlatformIdentity on the current
            // principal.
            _eventAggregator.GetEvent<UserLoggedIn>().Publish(((PlatformIdentity)Thread.CurrentPrincipal.Identity).User);
            // The timer stopped counting when it raised Elapsed, so it is started again with the
            // shell's current AutoLockTime.
            AutoLockTimer.Start(((ShellViewModel)_shell.DataContext).AutoLockTime);
        }
    }
}
