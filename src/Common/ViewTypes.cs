namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Settings pages. The module configuration and the backstage pages name them with different
    /// words, so both sets are here.
    /// </summary>
    public enum SettingsViewType
    {
        List,
        Settings,
        Security,
        Users,
        Adapters,
        PlateAdapters,
        Templates,
        PlateTemplates,
        ResultSettings,
        KFactor,
        KFactorViewerEditor,
        StandardCurves,
        SavedStandardCurves
    }

    /// <summary>
    /// What the session browser opens: a reader data file, or the library.
    /// </summary>
    public enum SessionBrowserViewType
    {
        SessionFromPlateReader,
        Library
    }

    public enum BackstageItemType
    {
        Separator,
        Tab,
        Button
    }
}
