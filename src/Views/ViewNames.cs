/*
 * Holds fixed string keys, one per backstage content view, so all code that names these views
 * shares a single spelling instead of repeating literals.
 */
namespace Brimerel.MIP.UI.App.WpfUI.Views
{
    /// <summary>
    /// These are const fields, so the compiler copies each value into every caller; changing a
    /// value takes effect in another assembly only after that assembly is rebuilt.
    /// </summary>
    public static class ViewNames
    {
        public const string OPEN_BACKSTAGE = "OpenBackstageContent";
        public const string SETTINGS_BACKSTAGE = "SettingsBackstageContent";
        public const string USERS_BACKSTAGE = "UsersBackstageContent";
        public const string SECURITY_BACKSTAGE = "SecurityBackstageContent";
        public const string RECENT_BACKSTAGE = "RecentBackstageContent";
        public const string INSTRUMENT_BACKSTAGE = "InstrumentBackstageContent";
        public const string PLATEADAPTERS_BACKSTAGE = "PlateAdaptersBackstageContent";
        public const string PLATETEMPLATES_BACKSTAGE = "PlateTemplatesBackstageContent";
        public const string RESULT_SETTINGS_BACKSTAGE = "ResultSettingsBackstageContent";
        /// <summary>
        /// The value spells out "Standard" although the constant name abbreviates it, so search for
        /// this key by its value.
        /// </summary>
        public const string SAVED_STD_CURVES_BACKSTAGE = "SavedStandardCurvesBackstageContent";
        public const string KFACTOR_SETTINGS_BACKSTAGE = "KFactorSettingsBackstageContent";
        public const string DB_MAINTENANCE_BACKSTAGE = "DBMaintenanceBackstageContent";
    }
}
