/*
 * Backstage page view model that, as each MEF import creates it, sets its view name and publishes
 * an OpenSettings request for the KFactorViewerEditor settings page, asking the settings area for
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
    public class KFactorSettingsBackstageViewModel : BackstageViewModelBase
    {
        [ImportingConstructor]
        public KFactorSettingsBackstageViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            ViewName = ViewNames.KFACTOR_SETTINGS_BACKSTAGE;
            eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.KFactorViewerEditor);
        }
    }
}
