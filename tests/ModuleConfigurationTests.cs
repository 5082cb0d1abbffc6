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
            return new SkanitReadersModuleConfiguration().Config.Single(c => c.ModuleId == Guid.Parse(moduleId));
        }

        [Theory]
        [InlineData("0df77565-8cc7-49c2-a1ed-3cb2de12b20a", ModuleOpenConfiguration.OpenLocation.Dialog)]
        [InlineData("c109b052-f9e4-4cd0-87d4-0df2b5603c74", ModuleOpenConfiguration.OpenLocation.Tab)]
        [InlineData("5c33f80e-b3cc-4742-b7df-1b5b659abcc7", ModuleOpenConfiguration.OpenLocation.Backstage)]
        [InlineData("0607D82F-8952-42BC-968E-CB5EAF7721AB", ModuleOpenConfiguration.OpenLocation.BlockingDialog)]
        public void EachModuleOpensWhereItIsConfigured(string moduleId, ModuleOpenConfiguration.OpenLocation location)
        {
            Assert.Equal(location, ConfigOf(moduleId).Location);
        }

        [Fact]
        public void SettingsPagesAreNamedByTheirParameterAndFixedPagesIgnoreIt()
        {
            var settings = ConfigOf("5c33f80e-b3cc-4742-b7df-1b5b659abcc7");
            Assert.Equal("SecurityBackstageContent", settings.GetViewName(new object[] { SettingsViewType.Security }));
            Assert.Equal("SavedStandardCurvesBackstageContent", settings.GetViewName(new object[] { SettingsViewType.StandardCurves }));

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
