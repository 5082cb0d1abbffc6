/*
 * Checks that arguments passed by a second launch reach the callback of a hosted channel unchanged
 * and in order.
 */
using Xunit;

namespace Brimerel.MIP.UI.App.WpfUI.Tests
{
    public class ProcessCommunicatorTests
    {
        [Fact]
        public void ASecondLaunchHandsItsFilesToTheRunningInstance()
        {
            // No host exists yet, so passing arguments must report failure.
            Assert.False(ProcessCommunicatorChannel.TryPassArguments(new[] { "a.skax" }));

            string[] received = null;
            var host = ProcessCommunicatorChannel.Host(files => received = files);
            try
            {
                Assert.True(ProcessCommunicatorChannel.TryPassArguments(new[] { "a.skax", "b.skax" }));
            }
            finally
            {
                // Closed in finally so a failed assert leaves no host behind.
                host.Close();
            }

            Assert.Equal(new[] { "a.skax", "b.skax" }, received);
        }
    }
}
