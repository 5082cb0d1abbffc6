using System.ComponentModel.Composition;

using Microsoft.Practices.Prism.Events;

using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class InstrumentBackstageViewModel : BackstageViewModelBase
    {
        [ImportingConstructor]
        public InstrumentBackstageViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            ViewName = "InstrumentBackstageContent";
            eventAggregator.GetEvent<OpenInstruments>().Publish(null);
        }
    }
}
