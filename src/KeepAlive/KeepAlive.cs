using System;
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.KeepAlive
{
    /// <summary>
    /// KeepAlive is a static class to contain help methods to support Prevent Sleep and Prevent Hibernate funcitons on OS
    /// </summary>
    public static class KeepAlive
    {
        /// <summary>
        /// This is read once when the type initializes. Start and Stop therefore always take the
        /// same branch.
        /// </summary>
        private static readonly int OsVersion = Environment.OSVersion.Version.Major;

        /// <summary>
        ///  Starts preventing sleep and hibernation
        ///  If the OS major version is above 5 the Application execution state notifier is used
        ///  Otherwise the Application power mode notifier hooks the hosting window
        /// </summary>
        /// <param name="window"> The window hosting the application </param>
        public static void Start(Window window)
        {
            // Major versions above 5 use the timer path. Version 5 and below hook the window
            // instead, which needs a window that has a handle.
            if (OsVersion > 5)
            {
                // The flags are re-applied every 45 seconds. The first request happens 45 seconds
                // after Start.
                ApplicationExecutionStateNotifier.KeepSystemOn(TimeSpan.FromSeconds(45));
                return;
            }
            ApplicationPowerModeNotifier.Start(window);
        }

        /// <summary>
        /// Stops the OS manipulation methods
        /// </summary>
        /// <param name="window"> The window hosting the application </param>
        public static void Stop(Window window)
        {
            if (OsVersion > 5)
            {
                ApplicationExecutionStateNotifier.Stop();
                return;
            }
            ApplicationPowerModeNotifier.Stop(window);
        }
    }
}
