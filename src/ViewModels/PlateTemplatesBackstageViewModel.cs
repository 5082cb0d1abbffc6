using Microsoft.Practices.Prism.Events;

using System.ComponentModel.Composition;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    /// <summary>
    /// Handles Plate template settings.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PlateTemplatesBackstageViewModel : BackstageViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateTemplatesBackstageViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        [ImportingConstructor]
        public PlateTemplatesBackstageViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // ViewName names the content shown for this backstage page.
            ViewName = ViewNames.PLATETEMPLATES_BACKSTAGE;
            // Runs once per instance; NonShared creation means every resolution republishes.
            eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.PlateTemplates);
        }
    }
}
