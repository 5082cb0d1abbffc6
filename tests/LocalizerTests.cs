/*
 * Checks one string id from each of four DevExpress localizers: message box, editors, grid and
 * printing. Each must equal the program's own AppWpf_UI_Common resource text.
 */
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Xunit;

namespace Brimerel.MIP.UI.App.WpfUI.Tests
{
    public class LocalizerTests
    {
        [Fact]
        public void TheControlsShowTheProgramsOwnTexts()
        {
            // Only one id per localizer is checked. The rest of each localizer's ids are not
            // tested here.
            Assert.Equal(AppWpf_UI_Common.Yes, new CustomDXMessageBoxLocalizer().GetLocalizedString(DXMessageBoxStringId.Yes));
            Assert.Equal(AppWpf_UI_Common.ColorBlue, new CustomEditorLocalizer().GetLocalizedString(EditorStringId.ColorPicker_Blue));
            Assert.Equal(AppWpf_UI_Common.GridControlMenuColumnBestFit, new CustomGridControlLocalizer().GetLocalizedString(GridControlStringId.MenuColumnBestFitAllColumns));
            Assert.Equal(AppWpf_UI_Common.PrintPreviewWindowCaption, new CustomPrintingLocalizer().GetLocalizedString(PrintingStringId.DefaultPreviewFormCaption));
        }
    }
}
