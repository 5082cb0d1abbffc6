// Stand-in for the platform back end: logging levels, the not-connected error and a tagged timer.
using System;
using System.Timers;

namespace Brimerel.MIP.Platform.Common
{
    public enum LogLevel
    {
        Info,
        Warning,
        Error,
        Dump
    }

    /// <summary>
    /// Thrown when the back end (here: its data file) cannot be reached.
    /// </summary>
    public class NotConnectedException : Exception
    {
        public NotConnectedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A timer that carries one value for its Elapsed handlers.
    /// </summary>
    public class TagTimer : Timer
    {
        public TagTimer(double intervalMs)
            : base(intervalMs)
        {
        }

        public object Tag { get; set; }
    }
}
