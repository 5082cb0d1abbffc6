// Stand-in for DevExpress WPF: the editor, message box, grid and printing localizers and their
// string ids (only the ids the program's localizers override). Non-visual: no WPF types.
using DevExpress.Utils.Localization;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Empty, so the base table applies and each id reads as its own name
    /// (ColorEdit_DefaultColors_Black gives "ColorEdit_DefaultColors_Black"), unlike DevExpress,
    /// whose editor localizer returns English texts.
    /// </summary>
    public class EditorLocalizer : XtraLocalizer<EditorStringId>
    {
    }

    public enum EditorStringId
    {
        OK, Cancel, SelectAll, ValueOutOfRange, Search, Cut, Copy, Paste, SearchAutoComplete_LoadingText,
        ColorEdit_AutomaticButtonCaption, ColorEdit_ColorChooserWindowTitle,
        ColorEdit_DefaultColors_Black, ColorEdit_DefaultColors_Blue, ColorEdit_DefaultColors_DarkBlue,
        ColorEdit_DefaultColors_DarkRed, ColorEdit_DefaultColors_Green, ColorEdit_DefaultColors_LightBlue,
        ColorEdit_DefaultColors_LightGreen, ColorEdit_DefaultColors_Orange, ColorEdit_DefaultColors_Purple,
        ColorEdit_DefaultColors_Red, ColorEdit_DefaultColors_White, ColorEdit_DefaultColors_Yellow,
        ColorEdit_MoreColorsButtonCaption, ColorEdit_NoColorButtonCaption, ColorEdit_RecentColorsCaption,
        ColorEdit_StandartColorsCaption, ColorEdit_ThemeColorsCaption,
        ColorPicker_Alpha, ColorPicker_Blue, ColorPicker_Brightness, ColorPicker_Cyan, ColorPicker_Green,
        ColorPicker_Hue, ColorPicker_KeyColor, ColorPicker_Lightness, ColorPicker_Magenta, ColorPicker_Red,
        ColorPicker_Saturation, ColorPicker_Yellow
    }
}

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Like the grid and printing localizers below, this one is empty here, so its ids read as
    /// their names rather than as the English texts that DevExpress supplies.
    /// </summary>
    public class DXMessageBoxLocalizer : XtraLocalizer<DXMessageBoxStringId>
    {
    }

    public enum DXMessageBoxStringId
    {
        Ok, Cancel, Yes, No
    }
}

namespace DevExpress.Xpf.Grid
{
    public class GridControlLocalizer : XtraLocalizer<GridControlStringId>
    {
    }

    public enum GridControlStringId
    {
        MenuColumnHideGroupPanel, MenuColumnClearSorting, MenuColumnSortDescending, MenuColumnSortAscending,
        MenuColumnBestFit, MenuColumnBestFitAllColumns, MenuColumnShowSearchPanel, GroupPanelText,
        MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse, MenuColumnUnGroup, MenuColumnGroupSummaryEditor,
        GroupSummaryEditorFormCaption, SummaryEditorFormItemsTabCaption, SummaryEditorFormOrderTabCaption,
        MenuFooterRowCount, MenuFooterMin, MenuFooterMax, MenuColumnShowGroupPanel, MenuGroupPanelClearGrouping,
        MenuColumnHideSearchPanel
    }
}

namespace DevExpress.Xpf.Printing
{
    public class PrintingLocalizer : XtraLocalizer<PrintingStringId>
    {
    }

    public enum PrintingStringId
    {
        DialogCaption, DefaultPreviewFormCaption, PrintButton, PrintDirectButton, SaveButton, OpenButton,
        PageSetupButton, NextPageButton, PreviousPageButton, LastPageButton, FirstPageButton, OKButton,
        CancelButton, CloseButton, ErrorDialogCaption, NoPrinterFoundException, DecreaseZoomButton,
        IncreaseZoomButton, ZoomDisplayFormat, ZoomPageHeight, ZoomPageWidth, ZoomTwoPages, ZoomWholePage,
        SearchButton, SearchGoToPageCaption, SearchNoSearchResultsText, CurrentPageDisplayFormat,
        MarginsSectionInches, MarginsSectionMarginsBottom, MarginsSectionCaption, MarginsSectionMarginsLeft,
        MarginsSectionMarginsRight, MarginsSectionMarginsTop, MarginsSectionMillimeters,
        OrientationSectionCaption, OrientationSectionLandscape, OrientationSectionPortrait,
        PaperSectionCaption, PaperSectionPaperSize, PrinterSectionPrinter, PrinterSectionCaption,
        PrinterSectionComment, PrinterSectionPort, PrinterSectionType, PageSetupWindowTitle
    }
}
