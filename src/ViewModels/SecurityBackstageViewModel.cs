using System.ComponentModel.Composition;

using Microsoft.Practices.Prism.Events;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
	/// <summary>
	/// Backstage security instrument view model.
	/// </summary>
	[Export]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class SecurityBackstageViewModel : BackstageViewModelBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SecurityBackstageViewModel"/> class.
		/// </summary>
		/// <param name="eventAggregator">The event aggregator.</param>
		[ImportingConstructor]
		public SecurityBackstageViewModel(IEventAggregator eventAggregator)
			: base(eventAggregator)
		{
			// ViewName names the content shown for this backstage page.
			ViewName = ViewNames.SECURITY_BACKSTAGE;
			// Published from the constructor, so each new instance announces the security page
			// again.
			eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.Security);
		}
	}
}
