/*
 * Backs the instrument backstage page. On construction it sets the view name and publishes
 * OpenInstruments with a null payload for subscribers to act on. Each MEF import builds a new
 * instance, so each construction publishes the event again.
 */
using System.ComponentModel.Composition;

using Microsoft.Practices.Prism.Events;

using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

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
            ViewName = ViewNames.INSTRUMENT_BACKSTAGE;
            eventAggregator.GetEvent<OpenInstruments>().Publish(null);
        }
    }
}
