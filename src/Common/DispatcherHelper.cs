using System;
using System.Windows;
using System.Windows.Threading;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Runs actions on the application's dispatcher (the UI thread).
    /// </summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// Runs the action and waits for it.
        /// </summary>
        public static void Execute(Action action)
        {
            Application.Current.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Queues the action after the pending input and rendering work, and returns at once.
        /// </summary>
        public static void ExecuteInBackground(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, action);
        }

        /// <summary>
        /// Queues the action for when the application is idle, and returns at once.
        /// </summary>
        public static void ExecuteWhenIdle(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, action);
        }
    }
}
