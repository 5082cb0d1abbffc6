using System.Windows.Controls;
using CommonServiceLocator;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    // InformationBackstageView
    // Description: Class to display Information BackstageView
    /// <summary>
    /// Interaction logic for InformationBackstageView.xaml
    /// </summary>
    ///
    public partial class InformationBackstageView : UserControl
    {
        // Constructor
        // Description: Constructor of InformationBackstageView
        public InformationBackstageView()
        {
            // At design time no container exists, so the view is built without a view model.
            if (!this.IsInDesignTime())
            {
                // The instance comes from the service locator, so its lifetime is set by the
                // container, not by this view.
                var vm = ServiceLocator.Current.GetInstance<InformationBackstageViewModel>();
                this.DataContext = vm;
            }

            this.InitializeComponent();
        }
    }
}
