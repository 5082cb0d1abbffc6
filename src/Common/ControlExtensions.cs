using System.ComponentModel;
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    public static class ControlExtensions
    {
        /// <summary>
        /// True while the control is shown by a designer rather than the running program.
        /// </summary>
        public static bool IsInDesignTime(this DependencyObject control)
        {
            return DesignerProperties.GetIsInDesignMode(control);
        }
    }
}
