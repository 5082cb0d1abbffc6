/*
 * Main ribbon window of the application. A static constructor installs custom DevExpress
 * localizers before any window is built. Each instance takes its view model as data context and
 * gives it a callback to read the window's position and size. On closing it asks the view model to
 * store the dimensions. On load it starts the auto-lock timer when the view model enables it with
 * a positive time, then follows later setting changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Common;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;
using DevExpress.Utils.Localization;
using DevExpress.Utils.Localization.Internal;
using Brimerel.MIP.UI.App.WpfUI.Common.AutoLock;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public partial class Shell : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        private UserActionTracker _userActionTracker;

        static Shell()
        {
            // Editors and message boxes get both a localizer provider and an Active localizer;
            // grid and printing get only an Active localizer.
            XtraLocalizer<EditorStringId>.SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<EditorStringId>(new CustomEditorLocalizer()));
            XtraLocalizer<DXMessageBoxStringId>.SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<DXMessageBoxStringId>(new CustomDXMessageBoxLocalizer()));

            EditorLocalizer.Active = new CustomEditorLocalizer();
            XtraLocalizer<DXMessageBoxStringId>.Active = new CustomDXMessageBoxLocalizer();
            GridControlLocalizer.Active = new CustomGridControlLocalizer();
            PrintingLocalizer.Active = new CustomPrintingLocalizer();
        }

        /// <summary>
        /// Initializes a new instance of the Shell class.
        /// </summary>
        /// <param name="vm">Data Context</param>
        public Shell(ShellViewModel vm)
        {
            // The data context and size callback are set before InitializeComponent, so bindings
            // and handlers created from the markup already see the view model.
            DataContext = vm;
            vm.GetWindowSize = GetTopLeftWidthHeight;
            this.InitializeComponent();
        }

        /// <summary>
        /// stores the window dimensions before the window closes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            (DataContext as ShellViewModel).UpdateDimensions();
            // Dimensions are stored before the base closing logic runs.
            base.OnClosing(e);
        }

        /// <summary>
        /// gets window dimensions as a tuple
        /// </summary>
        /// <returns></returns>
        private Tuple<double, double, double, double> GetTopLeftWidthHeight()
        {
            var wRect = WindowHelpers.GetWindowRect(this);
            return new Tuple<double, double, double, double>(wRect.Top, wRect.Left, wRect.Width, wRect.Height);
        }

        #region autolock

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ShellViewModel;
            var autoLockTime = viewModel.AutoLockTime;
            // Auto-lock is skipped when it is disabled or the time is zero or negative. In that
            // case no tracker is created and later setting changes are not followed.
            if (!viewModel.IsAutoLockEnabled || autoLockTime <= TimeSpan.Zero)
            {
                return;
            }

            _userActionTracker = new UserActionTracker(this);
            AutoLockTimer.Start(autoLockTime);
            viewModel.AutoLockSettingsChanged += (s, evt) => UpdateAutoLockTime();
        }

        private void UpdateAutoLockTime()
        {
            var autoLockTime = (DataContext as ShellViewModel).AutoLockTime;
            // A new time of zero or less is ignored and the timer keeps its previous time; a
            // change from 10 minutes to 0 leaves 10 minutes in effect.
            if (autoLockTime <= TimeSpan.Zero)
            {
                return;
            }

            AutoLockTimer.AutoLockTime = (DataContext as ShellViewModel).AutoLockTime;
        }
        #endregion
    }
}
