using Microsoft.Practices.Prism.Events;

using System.ComponentModel.Composition;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    /// <summary>
    /// Handles result presentation settings.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ResultSettingsBackstageViewModel : BackstageViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultSettingsBackstageViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        [ImportingConstructor]
        public ResultSettingsBackstageViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // ViewName names the content shown for this backstage page.
            ViewName = ViewNames.RESULT_SETTINGS_BACKSTAGE;
            // Publishes on every construction; with NonShared each resolution is a new instance
            // and publishes again.
            eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.ResultSettings);
        }
    }
}
