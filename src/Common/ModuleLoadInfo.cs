using System;
using System.Windows.Controls;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// What a module publishes with ModuleLoaded. A module subclasses it and overrides the
    /// methods it needs; the defaults do nothing.
    /// </summary>
    public class ModuleLoadInfo
    {
        public Guid Id { get; set; }

        public string Description { get; set; }

        public string ImageSource { get; set; }

        /// <summary>
        /// Called once for each module after the login, before the main window is shown.
        /// </summary>
        public virtual void DoPreload()
        {
        }

        /// <summary>
        /// Asked before the program closes; false keeps the program open.
        /// </summary>
        public virtual bool CanClose()
        {
            return true;
        }

        public virtual void CloseView(object parameters)
        {
        }

        public virtual UserControl GetView()
        {
            return null;
        }

        public virtual UserControl GetView(object parameters)
        {
            return GetView();
        }
    }
}
