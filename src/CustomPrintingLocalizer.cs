/*
 * Gives the DevExpress print preview and page setup dialogs application-resource texts for
 * captions, buttons, zoom choices, search, and the margin, orientation, paper and printer
 * sections. PopulateStringTable builds the localizer's string table. The base call loads every
 * default first, and each AddString then overrides one id. Ids not listed keep the control's own
 * wording.
 */
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;
using DevExpress.Xpf.Printing;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class CustomPrintingLocalizer : PrintingLocalizer
    {
        protected override void PopulateStringTable()
        {
            // Must come before the overrides; otherwise the defaults would be written after the
            // custom strings and replace them.
            base.PopulateStringTable();

                // The dialog caption and the default preview form caption share one resource, so
                // both windows carry the same title.
                AddString(PrintingStringId.DialogCaption, AppWpf_UI_Common.PrintPreviewWindowCaption);
                AddString(PrintingStringId.DefaultPreviewFormCaption, AppWpf_UI_Common.PrintPreviewWindowCaption);
                AddString(PrintingStringId.PrintButton, AppWpf_UI_Common.Print);
                AddString(PrintingStringId.PrintDirectButton, AppWpf_UI_Common.PrintDirect);
                AddString(PrintingStringId.SaveButton, AppWpf_UI_Common.BtnSave);
                AddString(PrintingStringId.OpenButton, AppWpf_UI_Common.BtnOpen);
                AddString(PrintingStringId.PageSetupButton, AppWpf_UI_Common.PageSetup);
                AddString(PrintingStringId.NextPageButton, AppWpf_UI_Common.NextPage);
                AddString(PrintingStringId.PreviousPageButton, AppWpf_UI_Common.PreviousPage);
                AddString(PrintingStringId.LastPageButton, AppWpf_UI_Common.LastPage);
                AddString(PrintingStringId.FirstPageButton, AppWpf_UI_Common.FirstPage);
                // Generic dialog buttons and the error caption come from the common resource names
                // used elsewhere in the application, not from print-specific entries.
                AddString(PrintingStringId.OKButton, AppWpf_UI_Common.Ok);
                AddString(PrintingStringId.CancelButton, AppWpf_UI_Common.Cancel);
                AddString(PrintingStringId.CloseButton, AppWpf_UI_Common.Close);
                AddString(PrintingStringId.ErrorDialogCaption, AppWpf_UI_Common.Error);
                // Message text for the case where no printer is available; it reads a resource
                // named as an exception message.
                AddString(PrintingStringId.NoPrinterFoundException, AppWpf_UI_Common.Exception_NoPrinterFound);
                AddString(PrintingStringId.DecreaseZoomButton, AppWpf_UI_Common.DecreaseZoom);
                AddString(PrintingStringId.IncreaseZoomButton, AppWpf_UI_Common.IncreaseZoom);
                // The id and resource names mark this entry and the current-page entry as display
                // formats. Translated texts should keep any placeholders the preview fills in.
                AddString(PrintingStringId.ZoomDisplayFormat, AppWpf_UI_Common.ZoomDisplayFormat);
                // The four zoom presets each map to their own resource, so they can be translated
                // independently of the zoom buttons.
                AddString(PrintingStringId.ZoomPageHeight, AppWpf_UI_Common.ZoomToPageHeight);
                AddString(PrintingStringId.ZoomPageWidth, AppWpf_UI_Common.ZoomToPageWidth);
                AddString(PrintingStringId.ZoomTwoPages, AppWpf_UI_Common.ZoomToTwoPages);
                AddString(PrintingStringId.ZoomWholePage, AppWpf_UI_Common.ZoomToWholePage);
                AddString(PrintingStringId.SearchButton, AppWpf_UI_Common.Search);
                // Search texts include the go-to-page caption and the message shown when a search
                // finds nothing.
                AddString(PrintingStringId.SearchGoToPageCaption, AppWpf_UI_Common.GoToPageGoToPage);
                AddString(PrintingStringId.SearchNoSearchResultsText, AppWpf_UI_Common.Search_EmptyResult);
                AddString(PrintingStringId.CurrentPageDisplayFormat, AppWpf_UI_Common.CurrentPageDisplayFormat);
                // Unit labels for the margins section; inches and millimetres each have their own
                // resource, so the label can follow the unit in use.
                AddString(PrintingStringId.MarginsSectionInches, AppWpf_UI_Common.PageSetupInches);
                AddString(PrintingStringId.MarginsSectionMarginsBottom, AppWpf_UI_Common.PageSetupMarginsBottom);
                // The margins caption is read from a resource named as a caption format, not as
                // plain text.
                AddString(PrintingStringId.MarginsSectionCaption, AppWpf_UI_Common.PageSetupMarginsCaptionFormat);
                AddString(PrintingStringId.MarginsSectionMarginsLeft, AppWpf_UI_Common.PageSetupMarginsLeft);
                AddString(PrintingStringId.MarginsSectionMarginsRight, AppWpf_UI_Common.PageSetupMarginsRight);
                AddString(PrintingStringId.MarginsSectionMarginsTop, AppWpf_UI_Common.PageSetupMarginsTop);
                AddString(PrintingStringId.MarginsSectionMillimeters, AppWpf_UI_Common.PageSetupMillimeters);
                AddString(PrintingStringId.OrientationSectionCaption, AppWpf_UI_Common.PageSetupOrientationCaption);
                AddString(PrintingStringId.OrientationSectionLandscape, AppWpf_UI_Common.PageSetupOrientationLandscape);
                AddString(PrintingStringId.OrientationSectionPortrait, AppWpf_UI_Common.PageSetupOrientationPortrait);
                AddString(PrintingStringId.PaperSectionCaption, AppWpf_UI_Common.PageSetupPaperCaption);
                AddString(PrintingStringId.PaperSectionPaperSize, AppWpf_UI_Common.PageSetupPaperSize);
                // Printer section labels: name, caption, comment, port and type, each mapped one
                // to one.
                AddString(PrintingStringId.PrinterSectionPrinter, AppWpf_UI_Common.PageSetupPrinter);
                AddString(PrintingStringId.PrinterSectionCaption, AppWpf_UI_Common.PageSetupPrinterCaption);
                AddString(PrintingStringId.PrinterSectionComment, AppWpf_UI_Common.PageSetupPrinterComment);
                AddString(PrintingStringId.PrinterSectionPort, AppWpf_UI_Common.PageSetupPrinterPort);
                AddString(PrintingStringId.PrinterSectionType, AppWpf_UI_Common.PageSetupPrinterType);
                // The window title for page setup is set separately from the section captions
                // above.
                AddString(PrintingStringId.PageSetupWindowTitle, AppWpf_UI_Common.PageSetupWindowTitle);


        }
    }
}
