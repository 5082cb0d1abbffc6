using System.Windows.Controls;
using CommonServiceLocator;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    // ResultSettingsBackstageView
    // Description: Class for ResultSettingsBackstageView
    ///<summary>
    ///Interaction logic for ResultSettingsBackstageView.xaml
    ///</summary>
    public partial class ResultSettingsBackstageView : UserControl
	{
        // Constructor
        // Description: Constructor for ResultSettingsBackstageView
        public ResultSettingsBackstageView()
		{
		    // The view model is skipped at design time because the container does not exist in the
		    // designer.
		    if (!this.IsInDesignTime())
		    {
                this.DataContext = ServiceLocator.Current.GetInstance<ResultSettingsBackstageViewModel>();
		    }
			
			// Setting DataContext first lets XAML bindings find the view model during
			// initialization.
			this.InitializeComponent();
		}
	}
}
