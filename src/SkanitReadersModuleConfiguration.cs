/*
 * Builds the fixed table that pairs each module id with where it opens (dialog, blocking dialog,
 * tab or backstage), plus optional view names. The constructor creates seven
 * ModuleOpenConfiguration entries and adds them to Config. Config has a private setter, so the
 * list is filled only here, and other code reads it through IModuleConfig.
 */
using System;
using System.Collections.Generic;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI
{
    // SkanitReadersModuleConfiguration
    // Description: Configuration of how the modules are opened
    public class SkanitReadersModuleConfiguration : IModuleConfig
    {
        // Constructor
        // Description: Constructor which intializes the Modules
        public SkanitReadersModuleConfiguration()
        {
            // Config is created before any Add call, so it is never null once the constructor
            // finishes.
            Config = new List<ModuleOpenConfiguration>();

            // Guid.Parse accepts upper or lower case hex, so the mixed casing across these ids
            // parses the same.
            var protocol = new ModuleOpenConfiguration
            {
                ModuleId = Guid.Parse("0df77565-8cc7-49c2-a1ed-3cb2de12b20a"),
                Location = ModuleOpenConfiguration.OpenLocation.Dialog
            };
            var plate = new ModuleOpenConfiguration
            {
                ModuleId = Guid.Parse("c109b052-f9e4-4cd0-87d4-0df2b5603c74"),
                Location = ModuleOpenConfiguration.OpenLocation.Tab
            };
            // This entry sets a single ViewName rather than a ViewLocations map.
            var settings = new ModuleOpenConfiguration
            {
                ModuleId = Guid.Parse("5951004F-12AB-43F8-B978-03016B537450"),
                Location = ModuleOpenConfiguration.OpenLocation.Backstage,
                ViewName = ViewNames.OPEN_BACKSTAGE
            };
            var message = new ModuleOpenConfiguration
            {
                ModuleId = Guid.Parse("49656185-1AC5-4D37-9CCB-10F21D11028E"),
                Location = ModuleOpenConfiguration.OpenLocation.Dialog
            };
            // Each key comes from ToString on SettingsViewType, so it is the enum member name,
            // such as "Users", mapped to a backstage view name. There are eight pairs, and
            // AllowMultiple is true here and on the instrument entry only.
            var systemSettingsBackstageContent = new ModuleOpenConfiguration
            {
                ModuleId = Guid.Parse("5c33f80e-b3cc-4742-b7df-1b5b659abcc7"),
                Location = ModuleOpenConfiguration.OpenLocation.Backstage,
                ViewLocations = new Dictionary<string, string> { { SettingsViewType.Settings.ToString(), ViewNames.SETTINGS_BACKSTAGE }, { SettingsViewType.Security.ToString(), ViewNames.SECURITY_BACKSTAGE }, { SettingsViewType.Users.ToString(), ViewNames.USERS_BACKSTAGE }, { SettingsViewType.Adapters.ToString(), ViewNames.PLATEADAPTERS_BACKSTAGE }, { SettingsViewType.Templates.ToString(), ViewNames.PLATETEMPLATES_BACKSTAGE }, { SettingsViewType.ResultSettings.ToString(), ViewNames.RESULT_SETTINGS_BACKSTAGE }, { SettingsViewType.KFactor.ToString(), ViewNames.KFACTOR_SETTINGS_BACKSTAGE }, { SettingsViewType.StandardCurves.ToString(), ViewNames.SAVED_STD_CURVES_BACKSTAGE } },
                AllowMultiple = true
            };
            var instrumentSettingsBackstageContent = new ModuleOpenConfiguration
            {
                ModuleId = Guid.Parse("83A09149-E16F-4B20-926A-40B0978C3C29"),
                Location = ModuleOpenConfiguration.OpenLocation.Backstage,
                ViewName = ViewNames.INSTRUMENT_BACKSTAGE,
                AllowMultiple = true
            };

            // This is the only entry that uses BlockingDialog.
            var instrumentCommOvl = new ModuleOpenConfiguration
            {
                ModuleId = Guid.Parse("0607D82F-8952-42BC-968E-CB5EAF7721AB"),
                Location = ModuleOpenConfiguration.OpenLocation.BlockingDialog
            };

            // Entries are added in a different order from their declarations: message is declared
            // fourth but added last, so it sits at index 6.
            Config.Add(protocol);
            Config.Add(plate);
            Config.Add(settings);
            Config.Add(systemSettingsBackstageContent);
            Config.Add(instrumentSettingsBackstageContent);
            Config.Add(instrumentCommOvl);
            Config.Add(message);
        }

        // Config
        // Description: Variable to store the Modules
        public IList<ModuleOpenConfiguration> Config { get; private set; }
    }

}
