using System;
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common.UserControls.ChildWindow
{
    /// <summary>
    /// What ChildWindowHost shows in its window: the view and the window's title, size and
    /// style. A size of 0 leaves that size to the content.
    /// </summary>
    public class ChildWindowContent
    {
        public Guid ViewId { get; set; }

        public FrameworkElement WindowContent { get; set; }

        public string WindowTitle { get; set; }

        public double WindowHeight { get; set; }

        public double WindowWidth { get; set; }

        public double WindowMinHeight { get; set; }

        public double WindowMinWidth { get; set; }

        /// <summary>
        /// Applied only when UseStyle is set; otherwise the window has the usual border.
        /// </summary>
        public WindowStyle WindowStyle { get; set; }

        public bool UseStyle { get; set; }
    }
}
