using System;
using System.Runtime.InteropServices;
using System.Timers;

namespace Brimerel.MIP.UI.App.WpfUI.KeepAlive
{     
    /// <summary>
    ///  Periodically informs the system of the application's execution requirements
    ///  through the Win32 SetThreadExecutionState function
    /// </summary>
    public static class ApplicationExecutionStateNotifier
    {
        /// <summary>
        /// Flags passed to the SetThreadExecutionState function
        /// </summary>
        [FlagsAttribute]
        private enum EXECUTION_STATE : uint
        {
            ES_AWAYMODE_REQUIRED = 0x00000040,
            ES_CONTINUOUS = 0x80000000,
            ES_DISPLAY_REQUIRED = 0x00000002,
            ES_SYSTEM_REQUIRED = 0x00000001
        }

        /// <summary>
        /// One timer is shared by all Keep methods, so only one keep-awake mode runs at a time and
        /// each call replaces the previous one.
        /// </summary>
        private static Timer _timer = new Timer();

        private static ElapsedEventHandler _handler;

        // Import the method SetThreadExecutionState from kernel32.dll
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

        /// <summary>
        /// Periodically requests away mode
        /// </summary>
        /// <param name="interval"> Execution interval timespan interval .ex TimeSpan.FromSeconds(39) </param>
        public static void KeepAwayModeOn(TimeSpan interval)
        {
            Action action = delegate
            {
                // ES_CONTINUOUS keeps these flags in force on the calling thread until the next
                // call on that thread that sets ES_CONTINUOUS, and the timer re-applies them every
                // interval.
                SetThreadExecutionState(
                   EXECUTION_STATE.ES_CONTINUOUS |
                   EXECUTION_STATE.ES_AWAYMODE_REQUIRED);
            };

            Start(interval, action);
        }

        /// <summary>
        /// Periodically requests that the system stays on, in away mode
        /// </summary>
        /// <param name="interval"> Execution interval timespan interval .ex TimeSpan.FromSeconds(39) </param>
        public static void KeepSystemOn(TimeSpan interval)
        {
            Action action = delegate
            {
                SetThreadExecutionState(
                   EXECUTION_STATE.ES_CONTINUOUS |
                   EXECUTION_STATE.ES_AWAYMODE_REQUIRED |
                   EXECUTION_STATE.ES_SYSTEM_REQUIRED);
            };

            Start(interval, action);
        }

        /// <summary>
        /// Periodically requests away mode and that the system and the display stay on
        /// </summary>
        /// <param name="interval"> Execution interval timespan interval .ex TimeSpan.FromSeconds(39) </param>
        public static void KeepSystemAndDisplayOn(TimeSpan interval)
        {
            Action action = delegate
            {
                SetThreadExecutionState(
                   EXECUTION_STATE.ES_CONTINUOUS |
                   EXECUTION_STATE.ES_AWAYMODE_REQUIRED |
                   EXECUTION_STATE.ES_SYSTEM_REQUIRED |
                   EXECUTION_STATE.ES_DISPLAY_REQUIRED);
            };

            Start(interval, action);
        }

        /// <summary>
        /// Periodically requests that the display stays on
        /// </summary>
        /// <param name="interval"> Execution interval timespan interval .</param>
        public static void KeepDisplayOn(TimeSpan interval)
        {
            Action action = delegate
            {
                SetThreadExecutionState(
                   EXECUTION_STATE.ES_CONTINUOUS |
                   EXECUTION_STATE.ES_DISPLAY_REQUIRED);
            };

            Start(interval, action);
        }

        /// <summary>
        ///  Stops Execution state and resets
        /// </summary>
        public static void Stop()
        {
            // The timer is stopped before the reset so that a later tick does not apply the flags
            // again.
            _timer.Stop();
            Reset();
        }

        /// <summary>
        ///  Starts the timer that runs the action delegate at the given interval
        /// </summary>
        /// <param name="action"> Used in order to pass methods as parameters </param>
        private static void Start(TimeSpan interval, Action action)
        {
            // Stopped first so the timer is not ticking while its interval and handler are being
            // replaced.
            _timer.Stop();

            // Timer.Interval is in milliseconds and must be greater than zero. For example, 45
            // seconds gives 45000, and a zero or negative TimeSpan throws. The action first runs
            // one interval after Start, not immediately.
            _timer.Interval = interval.TotalMilliseconds;
            // The previous handler is detached so that repeated Start calls leave exactly one
            // action on Elapsed instead of stacking them.
            if (_handler != null)
            {
                _timer.Elapsed -= _handler;
            }
            // Each tick runs on a pool thread, and the flags belong to the thread that sets them,
            // so they are cleared on that same thread right after they have reset the system's
            // idle timers. Stop's reset on the caller's thread cannot reach the pool threads.
            _handler = delegate { action(); Reset(); };
            _timer.Elapsed += _handler;
            _timer.Start();
        }

        /// <summary>
        ///  Execution set reset
        /// </summary>
        private static void Reset()
        {
            // ES_CONTINUOUS on its own clears the continuous requirements set by the earlier
            // calls.
            SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS);
        }
    }
}
