/*
 * At run time, the DataContext is taken uncast from the service locator. The security view model
 * publishes OpenSettings when it is constructed. The designer skips this lookup entirely.
 */
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

using CommonServiceLocator;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
	/// <summary>
	/// Interaction logic for SecurityBackstageView.xaml
	/// </summary>
	public partial class SecurityBackstageView
	{
		public SecurityBackstageView()
		{
			if (!ControlExtensions.IsInDesignTime(this))
			{
				DataContext = ServiceLocator.Current.GetInstance(typeof(SecurityBackstageViewModel));
			}

			InitializeComponent();
		}
	}
}
