/*
 * Replaces the OK, Cancel, Yes and No captions of DevExpress message boxes with the application's
 * localized resource strings, after the base class has filled in its defaults.
 */
using DevExpress.Xpf.Core;
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class CustomDXMessageBoxLocalizer : DXMessageBoxLocalizer
    {
        protected override void PopulateStringTable()
        {
            base.PopulateStringTable();
            base.AddString(DXMessageBoxStringId.Ok, AppWpf_UI_Common.Ok);
            base.AddString(DXMessageBoxStringId.Cancel, AppWpf_UI_Common.Cancel);
            base.AddString(DXMessageBoxStringId.Yes, AppWpf_UI_Common.Yes);
            base.AddString(DXMessageBoxStringId.No, AppWpf_UI_Common.No);
        }
    }
}
