/*
 * At run time, the DataContext is taken uncast from the service locator. The users view model
 * publishes OpenSettings when constructed. The designer skips the lookup.
 */
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

using CommonServiceLocator;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
	/// <summary>
	/// Interaction logic for UsersBackstageView.xaml
	/// </summary>
	public partial class UsersBackstageView
	{
		public UsersBackstageView()
		{
			if (!ControlExtensions.IsInDesignTime(this))
			{
				DataContext = ServiceLocator.Current.GetInstance(typeof(UsersBackstageViewModel));
			}

			InitializeComponent();
		}
	}
}
