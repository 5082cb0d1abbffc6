/*
 * Fills a notification panel with sample messages for design-time preview and lets callers show or
 * hide it. The panel's state is the Messages collection plus a Visibility value. The Visibility
 * setter raises a change notification through the base class, while Messages relies on the
 * collection's own change events. AddMessage and the SetVisibility command both go through that
 * setter, so a bound view updates either way.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    public class DesignTimeNotificationViewModel : ViewModelBase
    {
        private Visibility _visibility;

        public DesignTimeNotificationViewModel() : base(Guid.Empty)
        {
            // Twelve identical long entries follow the first one, so the preview holds thirteen
            // items.
            Messages = new ObservableCollection<string>();
            Messages.Add("First");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Messages.Add("Session Loaded with some extra long text in here!");
            Visibility = Visibility.Visible;

            // The command parameter must be a bool, because a null or non-bool parameter makes the
            // cast throw. False sets Hidden rather than Collapsed, so the panel keeps its layout
            // space.
            SetVisibility = new RelayCommand(delegate(object isVisible)
                {
                    if ((bool)isVisible)
                    {
                        Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Visibility = Visibility.Hidden;
                    }
                 });
        }

        public RelayCommand SetVisibility { get; set; }

        public ObservableCollection<string> Messages { get; set; }

        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }

            set
            {
                _visibility = value;
                OnPropertyChanged("Visibility");
            }
        }

        public void AddMessage(string message)
        {
            // Adding a message reshows the panel first, so a panel hidden through SetVisibility
            // reappears when new text arrives.
            Visibility = Visibility.Visible;
            Messages.Add(message);
        }
    }
}
