/*
 * Backs a child dialog that lists startup checks for a device identified by a serial number. Both
 * constructors store the serial and a copied list of checks. They also pass the dialog itself as
 * the accept callback parameter, so the callback receives this view model. The second constructor
 * also takes a cancel callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    public class StartupCheckDialogViewModel : ChildWindowViewModelBase<StartupCheckDialogViewModel>
    {
        public StartupCheckDialogViewModel(string serialNumber, IEnumerable<StartupCheckItem> checks, Action<StartupCheckDialogViewModel> acceptActionCallback, Guid viewId)
            : base(acceptActionCallback, viewId)
        {
            SerialNumber = serialNumber;
            // ToList takes a snapshot, so later changes to the caller's sequence don't reach the
            // dialog, and a null sequence throws.
            StartupChecks = checks.ToList();
            AcceptCallBackParameter = this;
        }

		public StartupCheckDialogViewModel(string serialNumber, IEnumerable<StartupCheckItem> checks, Action<StartupCheckDialogViewModel> acceptActionCallback,
			Action<StartupCheckDialogViewModel> cancelActionCallback, Guid viewId)
			: base(acceptActionCallback, cancelActionCallback, viewId)
		{
			SerialNumber = serialNumber;
			StartupChecks = checks.ToList();
			AcceptCallBackParameter = this;
		}

        public string SerialNumber
        {
            get
            {
                return Get<string>();
            }

            private set
            {
                Set(value);
            }
        }

        public string Title
        {
            get
            {
                // Title is computed and raises no change notification of its own. With serial
                // "1234" it reads "1234 - " followed by the resource title text.
                return string.Format("{0} - {1}", SerialNumber, Resources.App_WpfUI.StartupCheckDialogTitle);
            }
        }

        public IList<StartupCheckItem> StartupChecks
        {
            get
            {
                return Get<IList<StartupCheckItem>>();
            }

            private set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Accept is allowed whatever the check results are.
        /// </summary>
        public override bool CanExecuteAcceptCommand()
        {
            return true;
        }
    }
}
