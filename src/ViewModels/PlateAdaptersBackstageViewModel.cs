using Microsoft.Practices.Prism.Events;

using System.ComponentModel.Composition;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    /// <summary>
    /// Handles plate adapters settings.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PlateAdaptersBackstageViewModel : BackstageViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateAdaptersBackstageViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        [ImportingConstructor]
        public PlateAdaptersBackstageViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // ViewName names the content shown for this backstage page.
            ViewName = ViewNames.PLATEADAPTERS_BACKSTAGE;
            // Runs once per instance; NonShared creation means every resolution republishes.
            eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.PlateAdapters);
        }
    }
}
