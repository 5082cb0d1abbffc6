/*
 * Sets DataContext to the view model resolved from the service locator before InitializeComponent,
 * so XAML bindings find it on first load. The cast throws if another type comes back. In the
 * designer, DataContext stays unset.
 */
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels.Backstage;

using CommonServiceLocator;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
	/// <summary>
	/// Interaction logic for SavedStandardCurvesBackstageView.xaml
	/// </summary>
	public partial class SavedStandardCurvesBackstageView
	{
		public SavedStandardCurvesBackstageView()
		{
			if (!ControlExtensions.IsInDesignTime(this))
			{
				var viewModel = (SavedStandardCurvesBackstageViewModel)ServiceLocator.Current.GetInstance(typeof(SavedStandardCurvesBackstageViewModel));
				DataContext = viewModel;
			}
			this.InitializeComponent();
		}
	}
}
