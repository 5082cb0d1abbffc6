/*
 * Configures the Prism MEF bootstrapper. The container gets this assembly's parts, the modules
 * listed in a XAML catalog, and shared instances such as the log, facade factory, module manager
 * and scheduler. CreateShell returns null, so Prism's Run builds no shell. After Run has
 * configured the container, GetShell creates the shell, its main view model and its main view by
 * hand. Module load notifications from the event aggregator are passed on to ModuleLoadedEvent as
 * formatted text.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Windows;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.Modularity;
using CommonServiceLocator;
using Brimerel.MIP.Platform.Container;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

using IExceptionHandler = Brimerel.MIP.UI.App.WpfUI.Common.IExceptionHandler;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class Bootstrapper : MefBootstrapper
    {
        #region Fields

        private readonly TaskScheduler _scheduler;
        private readonly ILog _log;
        private MainViewModel _mainVm;

        private BackEndInformation _backEndinfo;
        private IAuthorization _auth;

        #endregion

        #region Events
        public event EventHandler<string> ModuleLoadedEvent;
        #endregion

        #region Construction

        public Bootstrapper(TaskScheduler taskScheduler, ILog log, BackEndInformation backEndinfo, IAuthorization auth)
        {
            _scheduler = taskScheduler;
            _log = log;
            _backEndinfo = backEndinfo;
            _auth = auth;
        }

        #endregion

        #region Public Methods

        public Shell GetShell()
        {
            // ServiceLocator is set up by Prism's Run, so GetShell has to be called after the
            // bootstrapper has run.
            var facadeFactory = (IFacadeFactory)ServiceLocator.Current.GetInstance(typeof(IFacadeFactory));
            var eventAggregator = (IEventAggregator)ServiceLocator.Current.GetInstance(typeof(IEventAggregator));

            Shell = new Shell(new ShellViewModel(facadeFactory.GetSettingsFacade(""), eventAggregator));

            InitializeShell();

            var mainVm = new MainViewModel(eventAggregator, facadeFactory, _log, _backEndinfo.ApplicationVersion, _auth);
            
            // The module manager exported in ConfigureContainer is given the main view model
            // before the main view is built around it.
            Container.GetExportedValue<ModuleManager>().SetMainViewModel(mainVm);
            var mainView = new MainView(mainVm);
            ((Shell)Shell).MainContent.Content = mainView;
            // Kept so GetMainVieModel can return it; that method returns null until GetShell has
            // run.
            _mainVm = mainVm;
            return Shell as Shell;
        }

        public MainViewModel GetMainVieModel()
        {
            return _mainVm;
        } 
        #endregion

        #region Prism 4 Bootstrapper Overrides
        protected override void ConfigureAggregateCatalog()
        {
            base.ConfigureAggregateCatalog();
            //This assembly catalog is of importance. The container itself is added to the container catalog. 
            //If this catalog is missing no single instance can from the export and import attribute can be set.
            
            AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(Bootstrapper).Assembly));
        }

        /// <summary>
        /// Module catalog is an XAML containing all module names to load. 
        /// </summary>
        /// <returns></returns>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            var moduleCatalogUri = "SkanitReadersModulesCatalog";
            var file = String.Format("/{0}.xaml", moduleCatalogUri);
            // The catalog is read from the relative XAML resource
            // "/SkanitReadersModulesCatalog.xaml".
            return ModuleCatalog.CreateFromXaml(new Uri(file, UriKind.Relative));
        }
        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            var evtAggregator = Container.GetExportedValue<IEventAggregator>();
            evtAggregator.GetEvent<ModuleLoaded>().Subscribe(new Action<ModuleLoadInfo>((m) =>
            {
                // The handler is copied to a local so that a subscriber leaving between the null
                // check and the call cannot cause a NullReferenceException.
                var handler = ModuleLoadedEvent;
                if (handler != null)
                {
                    var moduleLoadingMessage = string.Format(Resources.App_WpfUI.BootstrapperLoadingModule, m.Description);
                    handler(this, moduleLoadingMessage);
                }
            }));
            // The facade factory is built with the scheduler passed in, and the instrument error
            // handler takes its instrument facade and the same event aggregator.
            var facadeFactory = new FacadeFactory(_scheduler);
            var moduleConfiguration = new SkanitReadersModuleConfiguration();
            var moduleManager = new ModuleManager(evtAggregator, moduleConfiguration);
            var instErrorhandler = new InstrumentErrorHandler(facadeFactory.GetInstrumentFacade(), evtAggregator);
            
            // ComposeExportedValue uses the compile-time type of its argument as the contract,
            // which is why the facade factory is cast to IFacadeFactory: parts import it by the
            // interface, not by FacadeFactory.
            AttributedModelServices.ComposeExportedValue(Container, _auth);
            AttributedModelServices.ComposeExportedValue(Container, instErrorhandler);
            AttributedModelServices.ComposeExportedValue(Container, _backEndinfo.ApplicationVersion);
            AttributedModelServices.ComposeExportedValue(Container, _backEndinfo);
            AttributedModelServices.ComposeExportedValue(Container, _log);
            AttributedModelServices.ComposeExportedValue(Container, (IFacadeFactory)facadeFactory);
            AttributedModelServices.ComposeExportedValue(Container, moduleManager);
            AttributedModelServices.ComposeExportedValue(Container, _scheduler);
            // The container exports itself so parts can import it.
            AttributedModelServices.ComposeExportedValue(Container, Container);
        }

        //NOTE: Always return NULL here
        protected override DependencyObject CreateShell()
        {
            // Returning null makes Prism's Run skip InitializeShell; GetShell calls it itself once
            // the shell exists.
            return null;
        }
        #endregion
    }
}
