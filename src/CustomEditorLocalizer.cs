/*
 * Gives DevExpress editor controls localized captions from the application's resources. The base
 * table is filled first, then AddString overwrites the entries for the listed IDs. These cover
 * dialog buttons, select-all, range validation, search, clipboard commands, the autocomplete
 * loading text, and the color editor and picker. IDs not listed keep the DevExpress defaults.
 */
using DevExpress.Xpf.Editors;
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class CustomEditorLocalizer : EditorLocalizer
    {
        protected override void PopulateStringTable()
        {
            // This must run before the AddString calls; called afterwards it would put the default
            // texts back over the localized ones.
            base.PopulateStringTable();
            // OK and Cancel use the same resources as the message box localizer, so both show
            // identical button texts.
            base.AddString(EditorStringId.OK, AppWpf_UI_Common.Ok);
            base.AddString(EditorStringId.Cancel, AppWpf_UI_Common.Cancel);
            base.AddString(EditorStringId.SelectAll, AppWpf_UI_Common.SelectAll);
            // This is the validation text shown when an editor value falls outside its allowed
            // range.
            base.AddString(EditorStringId.ValueOutOfRange, AppWpf_UI_Common.ValueOutOfRangeValidationMessage);
            base.AddString(EditorStringId.Search, AppWpf_UI_Common.Search);

            base.AddString(EditorStringId.Cut, AppWpf_UI_Common.Cut);
            base.AddString(EditorStringId.Copy, AppWpf_UI_Common.Copy);
            base.AddString(EditorStringId.Paste, AppWpf_UI_Common.Paste);
            // This is the text shown while a search autocomplete list is still loading.
            base.AddString(EditorStringId.SearchAutoComplete_LoadingText, AppWpf_UI_Common.LoadingText);

            // Add ColorEdit strings
            base.AddString(EditorStringId.ColorEdit_AutomaticButtonCaption, AppWpf_UI_Common.ColorEdit_AutomaticButtonCaption);
            base.AddString(EditorStringId.ColorEdit_ColorChooserWindowTitle, AppWpf_UI_Common.ColorEdit_ColorChooserWindowTitle);
            // The twelve default palette colors are each mapped to a plain color-name resource.
            base.AddString(EditorStringId.ColorEdit_DefaultColors_Black, AppWpf_UI_Common.ColorBlack);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_Blue, AppWpf_UI_Common.ColorBlue);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_DarkBlue, AppWpf_UI_Common.ColorDarkBlue);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_DarkRed, AppWpf_UI_Common.ColorDarkRed);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_Green, AppWpf_UI_Common.ColorGreen);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_LightBlue, AppWpf_UI_Common.ColorLightBlue);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_LightGreen, AppWpf_UI_Common.ColorLightGreen);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_Orange, AppWpf_UI_Common.ColorOrange);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_Purple, AppWpf_UI_Common.ColorPurple);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_Red, AppWpf_UI_Common.ColorRed);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_White, AppWpf_UI_Common.ColorWhite);
            base.AddString(EditorStringId.ColorEdit_DefaultColors_Yellow, AppWpf_UI_Common.ColorYellow);
            base.AddString(EditorStringId.ColorEdit_MoreColorsButtonCaption, AppWpf_UI_Common.ColorEdit_MoreColorsButtonCaption);
            base.AddString(EditorStringId.ColorEdit_NoColorButtonCaption, AppWpf_UI_Common.ColorEdit_NoColorButtonCaption);
            base.AddString(EditorStringId.ColorEdit_RecentColorsCaption, AppWpf_UI_Common.ColorEdit_RecentColorsCaption);
            base.AddString(EditorStringId.ColorEdit_StandartColorsCaption, AppWpf_UI_Common.ColorEdit_StandardColorsCaption);
            base.AddString(EditorStringId.ColorEdit_ThemeColorsCaption, AppWpf_UI_Common.ColorEdit_ThemeColorsCaption);
            // Color picker labels reuse the palette name resources where they coincide. ColorBlue,
            // ColorGreen, ColorRed and ColorYellow each serve both the ColorEdit default colors
            // and the picker, so changing one of those resources changes both.
            base.AddString(EditorStringId.ColorPicker_Alpha, AppWpf_UI_Common.ColorPickerAlpha);
            base.AddString(EditorStringId.ColorPicker_Blue, AppWpf_UI_Common.ColorBlue);
            base.AddString(EditorStringId.ColorPicker_Brightness, AppWpf_UI_Common.ColorPickerBrightness);
            // Cyan and magenta have no palette entry and use their own color-name resources.
            base.AddString(EditorStringId.ColorPicker_Cyan, AppWpf_UI_Common.ColorCyan);
            base.AddString(EditorStringId.ColorPicker_Green, AppWpf_UI_Common.ColorGreen);
            // Hue, saturation, brightness, lightness, key color and alpha labels come from
            // picker-specific resources.
            base.AddString(EditorStringId.ColorPicker_Hue, AppWpf_UI_Common.ColorPickerHue);
            base.AddString(EditorStringId.ColorPicker_KeyColor, AppWpf_UI_Common.ColorPickerKeyColor);
            base.AddString(EditorStringId.ColorPicker_Lightness, AppWpf_UI_Common.ColorPickerLightness);
            base.AddString(EditorStringId.ColorPicker_Magenta, AppWpf_UI_Common.ColorMagenta);
            base.AddString(EditorStringId.ColorPicker_Red, AppWpf_UI_Common.ColorRed);
            base.AddString(EditorStringId.ColorPicker_Saturation, AppWpf_UI_Common.ColorPickerSaturation);
            base.AddString(EditorStringId.ColorPicker_Yellow, AppWpf_UI_Common.ColorYellow);
            // Add ColorEdit strings -- End
        }
    }
}
