using System;
using System.Windows;
using System.Windows.Interop;

namespace Brimerel.MIP.UI.App.WpfUI.KeepAlive
{
    /// <summary>
    /// ApplicationPowerModeNotifier hooks the window's message queue
    /// to answer power management messages from the operating system
    /// </summary>
    public static class ApplicationPowerModeNotifier
    {
        /// <summary>
        /// Power management-related Windows message identifiers.
        /// </summary>
        private const int WM_POWERBROADCAST = 0x218;
        private const int PBT_APMPOWERSTATUSCHANGE = 0xA;
        private const int PBT_APMSUSPEND = 0x4;
        private const int PBT_APMRESUMESUSPEND = 0x7;
        private const int PBT_POWERSETTINGCHANGE = 0x8013;
        private const int PBT_APMRESUMEAUTOMATIC = 0x12;
        /// <summary>
        /// Only the query-suspend, suspend and query-failed events are answered below. Every other
        /// power event falls through unhandled.
        /// </summary>
        private const int PBT_APMQUERYSUSPEND = 0x0000;
        private const int PBT_APMQUERYSUSPENDFAILED = 0x0002;
        
        /// <summary>
        /// Indicates that an application has denied a request to suspend power management-compliant hardware.
        /// </summary>
        private const int BROADCAST_QUERY_DENY = 0x424D5144;

        /// <summary>
        /// Start is the entry point method for the class
        /// hooks the window so that the operating system's sleep/hibernate requests are denied
        /// </summary>
        /// <param name="window"> The window that hosts the application </param>
        public static void Start(Window window)
        {
            // The window must already have a handle. Before that, Initialize returns without
            // hooking and nothing is reported.
            Initialize(window);
        }
        /// <summary>
        /// Stops the window from hooking
        /// </summary>
        /// <param name="window"> The window that hosts the application </param>
        public static void Stop(Window window)
        {
            if (window == null)
            {
                return;
            }

            // Get the window's handle
            WindowInteropHelper wih = new WindowInteropHelper(window);

            // A zero handle means the window has no HwndSource, so there is no hook to remove.
            if (wih.Handle == IntPtr.Zero)
            {
                return;
            }

            // Removes hook
            HwndSource.FromHwnd(wih.Handle).RemoveHook(MessageProc);
        }

        /// <summary>
        /// Initializes the window changes
        /// </summary>
        /// <param name="window"> The window that hosts the application </param>
        private static void Initialize(Window window)
        {
            if (window == null)
            {
                return;
            }

            // Get the window's handle
            WindowInteropHelper wih = new WindowInteropHelper(window);

            // Without a handle there is no message queue to hook, so the call is silently ignored.
            if (wih.Handle == IntPtr.Zero)
            {
                return;
            }

            // Hook into the windows message queue
            HwndSource.FromHwnd(wih.Handle).AddHook(MessageProc);
        }

        /// <summary>
        /// Message processor
        /// </summary>
        private static IntPtr MessageProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Monitor for a power message
            if (msg == WM_POWERBROADCAST)
            {
                // Answer a suspend notification with a denial
                if (wParam.ToInt32() == PBT_APMSUSPEND)
                {
                    // Setting handled stops WPF's default processing, and the return value becomes
                    // the reply to the broadcast.
                    handled = true;
                    return (IntPtr)BROADCAST_QUERY_DENY;
                }

                // Deny a suspend request
                if (wParam.ToInt32() == PBT_APMQUERYSUSPEND)
                {
                    handled = true;
                    return (IntPtr)BROADCAST_QUERY_DENY;
                }

                // Answer a suspend failure notification with a denial
                if (wParam.ToInt32() == PBT_APMQUERYSUSPENDFAILED)
                {
                    handled = true;
                    return (IntPtr)BROADCAST_QUERY_DENY;
                }
            }
            // With handled left false, WPF passes the message on to default processing.
            return IntPtr.Zero;
        }           
    }
}
