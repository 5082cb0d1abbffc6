using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;

using CommonServiceLocator;

namespace Brimerel.MIP.UI.App.WpfUI.Views.BackStageViews
{
    /// <summary>
    /// Interaction logic for NewAndRecentBackStageView.xaml
    /// </summary>
    public partial class NewAndRecentBackStageView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewAndRecentBackStageView"/> class.
        /// </summary>
        public NewAndRecentBackStageView()
        {
            // Skips the service locator when the view is created by the designer and binds the
            // view model only at run time.
            if (!ControlExtensions.IsInDesignTime(this))
            {
                // Each resolution can yield a new view model instance, depending on how the view
                // model type is exported.
                var viewModel = (NewAndRecentBackStageViewModel)ServiceLocator.Current.GetInstance(typeof(NewAndRecentBackStageViewModel));
                DataContext = viewModel;
            }
            // DataContext is set before InitializeComponent so that bindings declared in XAML
            // resolve against the view model from the first load.
            this.InitializeComponent();
        }
    }
}
