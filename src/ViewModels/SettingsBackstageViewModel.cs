using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SettingsBackstageViewModel : BackstageViewModelBase
    {
        [ImportingConstructor]
        public SettingsBackstageViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // Opening this page also asks for the settings list view to be shown.
            ViewName = ViewNames.SETTINGS_BACKSTAGE;
            eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.List);
        }
    }
}
