/*
 * Backstage page view model that, as each MEF import creates it, sets its view name and publishes
 * an OpenSettings request for the SavedStandardCurves settings page, asking the settings area for
 * that page.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels.Backstage
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SavedStandardCurvesBackstageViewModel : BackstageViewModelBase
    {
        [ImportingConstructor]
        public SavedStandardCurvesBackstageViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            ViewName = ViewNames.SAVED_STD_CURVES_BACKSTAGE;
            eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.SavedStandardCurves);
        }
    }
}
