// Stand-in for Prism 4: the MEF bootstrapper, which builds the container, the shell and the modules.
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;

namespace Microsoft.Practices.Prism.MefExtensions
{
    public abstract class MefBootstrapper
    {
        private IModuleCatalog _moduleCatalog;

        protected AggregateCatalog AggregateCatalog { get; set; }

        protected CompositionContainer Container { get; set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            AggregateCatalog = new AggregateCatalog();
            ConfigureAggregateCatalog();
            _moduleCatalog = CreateModuleCatalog();

            Container = new CompositionContainer(AggregateCatalog);
            ConfigureContainer();
            var locator = new MefServiceLocatorAdapter(Container);
            ServiceLocator.SetLocatorProvider(() => locator);

            var shell = CreateShell();
            if (shell != null)
            {
                Shell = shell;
                InitializeShell();
            }

            InitializeModules();
        }

        protected virtual void ConfigureAggregateCatalog()
        {
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        /// <summary>Exports the services the bootstrapper provides (the event aggregator).</summary>
        protected virtual void ConfigureContainer()
        {
            Container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        private void InitializeModules()
        {
            // Every catalog entry is initialized here, in catalog order. Prism 4's module manager
            // instead initializes at startup only the modules marked WhenAvailable, ordered by
            // their declared dependencies.
            foreach (var info in _moduleCatalog.Modules)
            {
                var type = Type.GetType(info.ModuleType, true);
                var exported = Container.GetExportedValues<object>(AttributedModelServices.GetContractName(type)).FirstOrDefault();
                var module = (IModule)(exported ?? Activator.CreateInstance(type));
                module.Initialize();
            }
        }
    }
}
