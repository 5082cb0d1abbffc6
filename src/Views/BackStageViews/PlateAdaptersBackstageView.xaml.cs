/*
 * At run time, resolves the plate adapters view model from the service locator and sets it as
 * DataContext before InitializeComponent, so XAML bindings see it from the start. That view
 * model's constructor publishes OpenSettings for plate adapters. The designer skips the lookup.
 */
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

using CommonServiceLocator;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    /// <summary>
    /// Interaction logic for PlateAdaptersBackstageView.xaml
    /// </summary>
    public partial class PlateAdaptersBackstageView
    {
        public PlateAdaptersBackstageView()
        {
            if (!ControlExtensions.IsInDesignTime(this))
            {
                var viewModel = (PlateAdaptersBackstageViewModel)ServiceLocator.Current.GetInstance(typeof(PlateAdaptersBackstageViewModel));
                DataContext = viewModel;
            }

            this.InitializeComponent();
        }
    }
}
