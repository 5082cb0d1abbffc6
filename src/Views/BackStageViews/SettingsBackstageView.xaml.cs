/*
 * Resolves the settings backstage view model through the service locator and casts it, which
 * throws if another type is returned. This happens before InitializeComponent, and only outside
 * the designer.
 */
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

using CommonServiceLocator;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    /// <summary>
    /// Interaction logic for SettingsBackstageView.xaml
    /// </summary>
    public partial class SettingsBackstageView
    {
        public SettingsBackstageView()
        {
            if (!ControlExtensions.IsInDesignTime(this))
            {
                var viewModel = (SettingsBackstageViewModel)ServiceLocator.Current.GetInstance(typeof(SettingsBackstageViewModel));
                DataContext = viewModel;
            }
            this.InitializeComponent();
        }
    }
}
