/*
 * At run time, resolves the plate templates view model from the service locator and sets it as
 * DataContext before InitializeComponent, so bindings see it on first load. That view model's
 * constructor publishes OpenSettings for plate templates. The designer skips the lookup.
 */
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

using CommonServiceLocator;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    /// <summary>
    /// Interaction logic for PlateTemplatesBackstageView.xaml
    /// </summary>
    public partial class PlateTemplatesBackstageView
    {
        public PlateTemplatesBackstageView()
        {
            if (!ControlExtensions.IsInDesignTime(this))
            {
                var viewModel = (PlateTemplatesBackstageViewModel)ServiceLocator.Current.GetInstance(typeof(PlateTemplatesBackstageViewModel));
                DataContext = viewModel;
            }
            this.InitializeComponent();
        }
    }
}
