/*
 * Writes a back-end XML file to the temp folder and loads it, so tests see one application, two
 * versions and the current Windows account as a user with Saving rights.
 */
using System.IO;
using System.Security.Principal;
using Brimerel.MIP.Platform.Container;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brimerel.MIP.UI.App.WpfUI.Tests
{
    /// <summary>
    /// Feeds the platform stand-in the tests' own data: the current account as the one known user.
    /// </summary>
    internal static class TestBackEnd
    {
        /// <summary>
        /// Load writes this as the current account's display name, so tests can compare shown names
        /// against it.
        /// </summary>
        public const string KnownDisplayName = "Test Operator";

        public static void Load()
        {
            // The path is fixed, so each call overwrites the file from the previous call.
            var file = Path.Combine(Path.GetTempPath(), "backend-tests.xml");
            File.WriteAllText(file,
                "<BackEnd><Application name=\"Test Suite\" shortName=\"Test Suite Tests\" edition=\"Research\" autoLockSeconds=\"60\" />" +
                "<Versions><Version key=\"Platform\" value=\"2.1\" /><Version key=\"Product\" value=\"3.4\" /></Versions>" +
                "<Users><User domainName=\"" + WindowsIdentity.GetCurrent().Name + "\" sid=\"\" displayName=\"" + KnownDisplayName + "\" securityKey=\"k0\" rights=\"Saving\" /></Users>" +
                "<InstrumentTypes /><Instruments /><RecentSessions /></BackEnd>");
            BackEnd.Load(file);
        }
    }
}
