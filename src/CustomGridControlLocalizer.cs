/*
 * Replaces the DevExpress grid's built-in texts with entries from the application's
 * AppWpf_UI_Common resources. These cover column context menus, the group panel, the group summary
 * editor and the footer menu. The grid calls PopulateStringTable to fill its string table. Each
 * AddString overrides one id, so any id not listed here keeps its default text.
 */
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;
using DevExpress.Xpf.Grid;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class CustomGridControlLocalizer : GridControlLocalizer
    {
        protected override void PopulateStringTable()
        {
            // The base call fills in every default first, so the AddString calls after it replace
            // those defaults instead of being overwritten by them.
            base.PopulateStringTable();

            // Each resource property is read once, when the table is built, so the texts come from
            // whatever culture the resources resolve to at that moment.
            AddString(GridControlStringId.MenuColumnHideGroupPanel, AppWpf_UI_Common.MenuColumnHideGroupPanel);
            AddString(GridControlStringId.MenuColumnClearSorting, AppWpf_UI_Common.MenuColumnClearSorting);
            AddString(GridControlStringId.MenuColumnSortDescending, AppWpf_UI_Common.MenuColumnSortDescending);
            AddString(GridControlStringId.MenuColumnSortAscending, AppWpf_UI_Common.MenuColumnSortAscending);
            AddString(GridControlStringId.MenuColumnBestFit, AppWpf_UI_Common.GridControlMenuColumnBestFit);
            // Single-column and all-columns best fit read the same resource entry, so both menu
            // items show identical text.
            AddString(GridControlStringId.MenuColumnBestFitAllColumns, AppWpf_UI_Common.GridControlMenuColumnBestFit);
            AddString(GridControlStringId.MenuColumnShowSearchPanel, AppWpf_UI_Common.MenuColumnShowSearchPanel);
            


            // Grouping texts: the hint shown in the empty group panel, plus the expand, collapse
            // and ungroup commands.
            AddString(GridControlStringId.GroupPanelText, AppWpf_UI_Common.GridGroupPanelText);
            AddString(GridControlStringId.MenuGroupPanelFullExpand, AppWpf_UI_Common.MenuGroupPanelFullExpand);
            AddString(GridControlStringId.MenuGroupPanelFullCollapse, AppWpf_UI_Common.MenuGroupPanelFullCollapse);
            AddString(GridControlStringId.MenuColumnUnGroup, AppWpf_UI_Common.MenuColumnUnGroup);
            AddString(GridControlStringId.MenuColumnGroupSummaryEditor, AppWpf_UI_Common.MenuColumnGroupSummaryEditor);

            AddString(GridControlStringId.GroupSummaryEditorFormCaption, AppWpf_UI_Common.GroupSummaryEditorFormCaption);

            AddString(GridControlStringId.SummaryEditorFormItemsTabCaption, AppWpf_UI_Common.SummaryEditorFormItemsTabCaption);
            AddString(GridControlStringId.SummaryEditorFormOrderTabCaption, AppWpf_UI_Common.SummaryEditorFormOrderTabCaption);

            // Footer summary menu entries; only row count, min and max are overridden here.
            AddString(GridControlStringId.MenuFooterRowCount, AppWpf_UI_Common.MenuFooterRowCount);
            AddString(GridControlStringId.MenuFooterMin, AppWpf_UI_Common.MenuFooterMin);
            AddString(GridControlStringId.MenuFooterMax, AppWpf_UI_Common.MenuFooterMax);

            AddString(GridControlStringId.MenuColumnShowGroupPanel, AppWpf_UI_Common.MenuColumnShowGroupPanel);
            AddString(GridControlStringId.MenuGroupPanelClearGrouping, AppWpf_UI_Common.MenuGroupPanelClearGrouping);
            AddString(GridControlStringId.MenuColumnHideSearchPanel, AppWpf_UI_Common.MenuColumnHideSearchPanel);

        }
    }
}
