using System.Windows;
using System.Windows.Controls;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Placeholder shown in a tab, backstage page or dialog until the real view is ready: a
    /// running progress bar.
    /// </summary>
    public class LoadingControl : UserControl
    {
        public LoadingControl(ViewModelBase vm)
        {
            DataContext = vm;
            Content = new ProgressBar
            {
                IsIndeterminate = true,
                Width = 200,
                Height = 16,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
        }
    }
}
