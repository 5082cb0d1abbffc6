using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Base of the view models that hold dependency properties.
    /// </summary>
    public class DependencyObjectViewModelBase : DependencyObject
    {
        public virtual void Close()
        {
        }
    }
}
