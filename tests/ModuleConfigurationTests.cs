/*
 * Reads single entries by module id from SkanitReadersModuleConfiguration and checks how each
 * turns navigation parameters into a view name. The settings entry picks its view from a
 * SettingsViewType parameter, while the instruments entry gives the same view whatever it is
 * passed. A SettingsViewType with no mapped view throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Xunit;

namespace Brimerel.MIP.UI.App.WpfUI.Tests
{
    public class ModuleConfigurationTests
    {
        private static ModuleOpenConfiguration ConfigOf(string moduleId)
        {
            // Single throws unless exactly one entry has the id. Guid.Parse accepts both the
            // lower- and upper-case ids used below.
            return new SkanitReadersModuleConfiguration().Config.Single(c => c.ModuleId == Guid.Parse(moduleId));
        }

        [Fact]
        public void SettingsPagesAreNamedByTheirParameterAndFixedPagesIgnoreIt()
        {
            var settings = ConfigOf("5c33f80e-b3cc-4742-b7df-1b5b659abcc7");
            Assert.Equal("SecurityBackstageContent", settings.GetViewName(new object[] { SettingsViewType.Security }));

            var instruments = ConfigOf("83A09149-E16F-4B20-926A-40B0978C3C29");
            Assert.Equal("InstrumentBackstageContent", instruments.GetViewName(new object[] { SettingsViewType.Security }));
        }

        [Fact]
        public void AParameterWithNoLocationIsRefused()
        {
            var settings = ConfigOf("5c33f80e-b3cc-4742-b7df-1b5b659abcc7");
            Assert.Throws<KeyNotFoundException>(() => settings.GetViewName(new object[] { SettingsViewType.PlateAdapters }));
        }
    }
}
