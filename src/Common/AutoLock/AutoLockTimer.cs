using System;
using System.Diagnostics;
using System.Threading;

namespace Brimerel.MIP.UI.App.WpfUI.Common.AutoLock
{
    /// <summary>
    /// Counts the time since the last user action and raises Elapsed once when it reaches
    /// AutoLockTime. After Elapsed nothing is counted until Start is called again.
    /// </summary>
    public static class AutoLockTimer
    {
        private static readonly object _lock = new object();
        private static readonly Stopwatch _sinceLastAction = new Stopwatch();
        private static Timer _timer;
        private static TimeSpan _autoLockTime;
        private static bool _running;

        /// <summary>
        /// Raised on a thread-pool thread when the time runs out without user action.
        /// </summary>
        public static event EventHandler Elapsed;

        /// <summary>
        /// Setting it restarts the count with the new time.
        /// </summary>
        public static TimeSpan AutoLockTime
        {
            get
            {
                return _autoLockTime;
            }

            set
            {
                lock (_lock)
                {
                    _autoLockTime = value;
                    if (_running)
                    {
                        Restart();
                    }
                }
            }
        }

        public static void Start(TimeSpan autoLockTime)
        {
            lock (_lock)
            {
                _autoLockTime = autoLockTime;
                _running = true;
                if (_timer == null)
                {
                    _timer = new Timer(OnTimer);
                }

                Restart();
            }
        }

        /// <summary>
        /// Starts the count again. Called for every key press and mouse action, so it only
        /// resets the stopwatch; the timer checks it when it fires.
        /// </summary>
        public static void RegisterUserAction()
        {
            lock (_lock)
            {
                _sinceLastAction.Restart();
            }
        }

        public static void Stop()
        {
            lock (_lock)
            {
                _running = false;
                _sinceLastAction.Reset();
                if (_timer != null)
                {
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        private static void Restart()
        {
            _sinceLastAction.Restart();
            _timer.Change(_autoLockTime, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// When a user action came since the timer was set, the timer is set again for the time
        /// left; otherwise the count stops and Elapsed is raised.
        /// </summary>
        private static void OnTimer(object state)
        {
            lock (_lock)
            {
                if (!_running)
                {
                    return;
                }

                var left = _autoLockTime - _sinceLastAction.Elapsed;
                if (left > TimeSpan.Zero)
                {
                    _timer.Change(left, Timeout.InfiniteTimeSpan);
                    return;
                }

                _running = false;
                _sinceLastAction.Reset();
            }

            var handler = Elapsed;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }
    }
}
