/*
 * Drives a fading notification panel: messages go into a growing list, and Opacity and Visibility
 * are animated by a 50 ms timer whose tag holds the per-tick step. Growing and hiding share that
 * one timer, and each start first stops it and removes both handlers, so only the latest animation
 * runs. Timer ticks arrive off the UI thread and apply their step through the dispatcher.
 * AddMessage shows only the newest message while it is fresh; otherwise Messages lists up to six,
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    public class NotificationViewModel : ViewModelBase
    {
        /// <summary>
        /// Never trimmed; Messages only limits what is shown.
        /// </summary>
        private List<Tuple<SendMessagePayload.MessageType, string>> _messages = new List<Tuple<SendMessagePayload.MessageType, string>>();

        TagTimer _opacityTimer;
        int _timerInterval = 50; // in ms
        /// <summary>
        /// True from AddMessage until its fade-out starts, so Messages returns just the newest
        /// entry.
        /// </summary>
        bool _showOnlyOneMessage = false;
        int _shownMessageCount = 6;

        public NotificationViewModel()
            : base(Guid.Empty)
        {
            _opacityTimer = new TagTimer(_timerInterval);
            Visibility = Visibility.Hidden;
            Opacity = 0;

            // Messages is refreshed first so an opened panel shows the full list; true sets
            // opacity to 1 at once, false hides at once.
            SetVisibility = new RelayCommand(isVisible =>
            {
                OnPropertyChanged(() => Messages);
                if ((bool)isVisible)
                {
                    StartGrowingTo(1, 0);
                }
                else
                {
                    StartHiding(0);
                }
            });

            // Only false has an effect: it starts a 4 s fade-out; true leaves the current
            // animation running.
            SetShow = new RelayCommand(o =>
                                       {
                                           if (!(bool)o)
                                           {
                                               StartHiding(4000);
                                           }
                                       });
        }

        public RelayCommand SetShow { get; set; }
        public RelayCommand SetVisibility { get; set; }

        public List<Tuple<SendMessagePayload.MessageType, string>> Messages
        {
            get
            {
                // Takes the tail in insertion order and reverses it, e.g. eight messages with a
                // count of 6 give messages 8 down to 3.
                var list = ReturnLastNFromList(_messages, _showOnlyOneMessage ? 1 : _shownMessageCount);
                list.Reverse();
                return list;
            }
        }

        public double Opacity
        {
            get { return Get<double>(); }
            set { Set(value); }
        }

        public Visibility Visibility
        {
            get { return Get<Visibility>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Nulling the field after disposing makes later OpacityTimerStopAndUnsubscribe calls do
        /// nothing.
        /// </summary>
        public override void Close()
        {
            OpacityTimerStopAndUnsubscribe();
            _opacityTimer.Dispose();
            _opacityTimer = null;
        }

        #region Methods

        /// <summary>
        /// The message fades in over 4 s, stays 4 s, then fades out over 10 s. If a second message
        /// arrives meanwhile, only the last call's delay starts the fade-out.
        /// </summary>
        public async void AddMessage(string message, SendMessagePayload.MessageType type = SendMessagePayload.MessageType.Info)
        {
            _messages.Add(new Tuple<SendMessagePayload.MessageType, string>(type, message));
            _showOnlyOneMessage = true;
            OnPropertyChanged(() => Messages);
            StartGrowingTo(1, 4000);
            // The count after adding identifies this call; if another message arrives during the
            // delay, this call returns and leaves _showOnlyOneMessage set for the later call to
            // clear.
            var messageCount = _messages.Count;
            await Task.Delay(4000);
            if (messageCount != _messages.Count)
            {
                return;
            }
            StartHiding(10000);
            _showOnlyOneMessage = false;
        }

        #endregion

        #region Helpers

        private List<Tuple<SendMessagePayload.MessageType, string>> ReturnLastNFromList(
            List<Tuple<SendMessagePayload.MessageType, string>> list, int numberToTake)
        {
            // Math.Max keeps the skip count at zero when the list is shorter than numberToTake, so
            // all entries are returned.
            return list.Skip(Math.Max(0, list.Count() - numberToTake)).ToList();
        }

        void StartGrowingTo(int maxOpacity, int timeInMs)
        {
            OpacityTimerStopAndUnsubscribe();
            Visibility = Visibility.Visible;
            if (timeInMs == 0)
            {
                Opacity = maxOpacity;
            }
            else
            {
                // timeInMs / _timerInterval is integer division giving the tick count; e.g. from
                // opacity 0 to 1 over 4000 ms is 80 ticks of 0.0125.
                var increment = (maxOpacity - Opacity) / (timeInMs / _timerInterval);
                _opacityTimer.Tag = increment;
                _opacityTimer.Elapsed += OnOpacityTimerGrowing_Elapsed;
                _opacityTimer.Start();
            }
        }

        void StartHiding(int timeInMs)
        {
            OpacityTimerStopAndUnsubscribe();
            if (timeInMs == 0)
            {
                Opacity = 0;
                Visibility = Visibility.Hidden;
            }
            else
            {
                // The step brings the current opacity to zero over the tick count, e.g. opacity 1
                // over 10000 ms is 200 ticks of 0.005.
                var decrement = Opacity / (timeInMs / _timerInterval);
                _opacityTimer.Tag = decrement;
                _opacityTimer.Elapsed += OnOpacityTimerDeduction_Elapsed;
                _opacityTimer.Start();
            }
        }

        void OnOpacityTimerGrowing_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer fires on a worker thread, so the change is marshalled to the UI thread.
            // The step is read from the ticking timer now, because Close may null the field
            // before the queued change runs.
            var step = (double)((TagTimer)sender).Tag;
            Application.Current.Dispatcher.BeginInvoke((Action)delegate
                                                                {
                                                                    Opacity += step;
                                                                    if (Opacity >= 1)
                                                                    {
                                                                        OpacityTimerStopAndUnsubscribe();
                                                                    }
                                                                });
        }

        void OnOpacityTimerDeduction_Elapsed(object sender, ElapsedEventArgs e)
        {
            var step = (double)((TagTimer)sender).Tag;
            Application.Current.Dispatcher.BeginInvoke((Action)delegate
            {
                Opacity -= step;
                // Once a step overshoots, Opacity is set to exactly 0 and the panel hidden,
                // matching the end state of a zero-time hide.
                if (Opacity <= 0)
                {
                    OpacityTimerStopAndUnsubscribe();
                    Opacity = 0;
                    Visibility = Visibility.Hidden;
                }
            });
        }

        /// <summary>
        /// Removing a handler that is not attached has no effect, so both can be removed here,
        /// leaving the timer free for the next start.
        /// </summary>
        void OpacityTimerStopAndUnsubscribe()
        {
            if (_opacityTimer != null)
            {
                _opacityTimer.Stop();
                _opacityTimer.Elapsed -= OnOpacityTimerGrowing_Elapsed;
                _opacityTimer.Elapsed -= OnOpacityTimerDeduction_Elapsed;
            }
        }

        #endregion
    }
}
