/*
 * Catches exceptions that nothing else handled and shows each one to the user in a DevExpress
 * message box. It covers three sources: the WPF dispatcher, faulted tasks nobody observed, and the
 * AppDomain. The constructor subscribes to all three and Dispose unsubscribes, so one instance
 * covers the application while it lives. Every source goes through HandleExceptions, which logs
 * the whole exception once if a log was set through SetLog. It then splits an AggregateException
 * into its inner exceptions and passes each to HandleException for a message of its own.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;
using Brimerel.MIP.UI.App.WpfUI.Resources;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public sealed class ApplicationExceptionHandler : IDisposable, IExceptionHandler
    {
        private bool _disposed;
        private ILog _log;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Application.Current is dereferenced here, so the handler can only be built while a WPF
        /// Application exists.
        /// </summary>
        public ApplicationExceptionHandler()
        {
            Application.Current.DispatcherUnhandledException += App_DispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        public void SetLog(ILog log)
        {
            _log = log;
        }

        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing, and once it is set
            // HandleExceptions throws ObjectDisposedException instead of reporting.
            if (!_disposed)
            {
                Application.Current.DispatcherUnhandledException -= App_DispatcherUnhandledException;
                TaskScheduler.UnobservedTaskException -= TaskScheduler_UnobservedTaskException;
                AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
                _disposed = true;
            }
        }

        /// <summary>
        /// Unhandled Domain Exceptions. The same as the others. Just the event is raised by the AppDomain and is therefore synchronously.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Exception Arguments</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so the as cast gives null when the thrown object
            // is not an Exception.
            var ex = e.ExceptionObject as Exception;

            HandleExceptions(ex);
        }

        /// <summary>
        /// Unhandled Dispatcher Exceptions
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Exception Arguments</param>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleExceptions(e.Exception);

            // Marking the exception handled stops WPF from ending the application after it has
            // been reported.
            e.Handled = true;
        }

        /// <summary>
        /// Unhandled Tasks Exceptions
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Exception Arguments</param>
        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            HandleExceptions(e.Exception);
        }

        private void HandleExceptions(Exception ex)
        {
            if (_disposed)
                throw new ObjectDisposedException("ApplicationExceptionHandler was disposed.");

            if (_log != null)
                _log.Write(LogLevel.Dump, "", ex);
            // Only one level is unpacked: each inner exception gets its own message box, while an
            // AggregateException nested inside one is passed on whole.
            if (ex is AggregateException)
                foreach (var exception in ((AggregateException)ex).InnerExceptions)
                    HandleException(exception);
            else
                HandleException(ex);
        }

        private void HandleException(Exception ex)
        {
            const string seperation = "---------------";
            var sb = new StringBuilder();
            sb.AppendLine(Resources.App_WpfUI.ExceptionHandlerAppException);
            sb.AppendLine(seperation);
            sb.AppendLine(string.Format(Resources.App_WpfUI.ExceptionHandlerMessage, ex.GetBaseException().Message));

            string message;
            // A NotConnectedException replaces the built text with the fixed connection-lost
            // message.
            var notConEx = ex as NotConnectedException;
            if (notConEx != null)
            {
                message = AppWpf_UI_Common.ConnectionToDeviceLost;
            }
            else
            {
                message = sb.ToString();
            }

            // Long texts are cut to their first 500 characters followed by markers and a notice,
            // so an 800-character message shows 500 characters, then ". . .", the separator, the
            // cut notice and the separator again.
            if (message.Length > 512)
            {
                sb.Clear();
                sb.Append(message.Substring(0, 500));
                sb.AppendLine(". . .");
                sb.AppendLine(seperation);
                sb.AppendLine(Resources.App_WpfUI.StackTraceCutText);
                sb.AppendLine(seperation);
                message = sb.ToString();
            }

            DispatcherHelper.Execute(() =>
            {
                DXMessageBox.Show(message);
            });
        }
    }
}
