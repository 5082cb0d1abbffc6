using System.Windows.Controls;
using CommonServiceLocator;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using Brimerel.MIP.UI.App.WpfUI.ViewModels.Backstage;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    // KFactorSettingsBackstageView
    // Description: Class for KFactorSettingsBackstageView
    ///<summary>
    ///Interaction logic for KFactorSettingsBackstageView.xaml
    ///</summary>
    public partial class KFactorSettingsBackstageView : UserControl
	{
        // Constructor
        // Description: Constructor for KFactorSettingsBackstageView
        public KFactorSettingsBackstageView()
		{
		    // The service locator is not configured in the designer, so the view model is resolved
		    // only at run time.
		    if (!this.IsInDesignTime())
		    {
                this.DataContext = ServiceLocator.Current.GetInstance<KFactorSettingsBackstageViewModel>();
		    }
		    
			// DataContext is set before InitializeComponent so bindings resolve against the view
			// model on first load.
			this.InitializeComponent();

		}
	}
}
