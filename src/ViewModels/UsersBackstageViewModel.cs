using System.ComponentModel.Composition;

using Microsoft.Practices.Prism.Events;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
	/// <summary>
	/// Backstage user view model.
	/// </summary>
	[Export]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class UsersBackstageViewModel : BackstageViewModelBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UsersBackstageViewModel"/> class.
		/// </summary>
		/// <param name="eventAggregator">The event aggregator.</param>
		[ImportingConstructor]
		public UsersBackstageViewModel(IEventAggregator eventAggregator)
			: base(eventAggregator)
		{
			// ViewName names the content shown for this backstage page.
			ViewName = ViewNames.USERS_BACKSTAGE;
			// Published from the constructor, so each new instance announces the users page again.
			eventAggregator.GetEvent<OpenSettings>().Publish(SettingsViewType.Users);
		}
	}
}
