/*
 * Backs the instrument backstage panel: outside the designer it takes its view model from the
 * service locator as DataContext, then loads the XAML.
 */
using System.Windows.Controls;
using CommonServiceLocator;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    // InstrumentBackstageView
    // Description: Class for InstrumentBackstageView
    public partial class InstrumentBackstageView : UserControl
    {
        // InstrumentBackstageView Class - Constructor
        // Description: Constructor which initializes datacontext
        public InstrumentBackstageView()
        {
            // At design time the locator is skipped, which leaves DataContext unset for the
            // designer.
            if (!this.IsInDesignTime())
            {
                this.DataContext = ServiceLocator.Current.GetInstance<InstrumentBackstageViewModel>();
            }

            this.InitializeComponent();
        }
    }
}
