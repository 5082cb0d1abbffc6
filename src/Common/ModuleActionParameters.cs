using System;
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Payload of ActivateModule, CloseModule and RenameView: which module and view, and how its
    /// dialog window looks.
    /// </summary>
    public class ModuleActionParameters
    {
        public Guid ModuleId { get; set; }

        public Guid ViewId { get; set; }

        public string Description { get; set; }

        public string Info { get; set; }

        public string ImageSrc { get; set; }

        public object[] Parameters { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        public double MinHeight { get; set; }

        public double MinWidth { get; set; }

        /// <summary>
        /// Applied to the dialog window only when UseStyle is set.
        /// </summary>
        public WindowStyle WindowStyle { get; set; }

        public bool UseStyle { get; set; }
    }
}
