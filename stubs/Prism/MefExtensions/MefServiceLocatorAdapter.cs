// Stand-in for Prism 4: the service locator over the MEF container (CommonServiceLocator 2.0.5).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.MefExtensions
{
    public class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly CompositionContainer _container;

        public MefServiceLocatorAdapter(CompositionContainer container)
        {
            _container = container;
        }

        // Exports are fetched anew on each call, so a NonShared part comes out new every time; when there is
        // none, First throws and ServiceLocatorImplBase turns that into an ActivationException.
        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _container.GetExportedValues<object>(key ?? AttributedModelServices.GetContractName(serviceType)).First();
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }
    }
}
