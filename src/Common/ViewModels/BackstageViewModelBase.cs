using System;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;

namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// Base of the backstage page view models. The page shows as Content the last control sent
    /// by SetContent to its ViewName.
    /// </summary>
    public class BackstageViewModelBase : ViewModelBase
    {
        public BackstageViewModelBase(IEventAggregator eventAggregator)
            : base(Guid.Empty)
        {
            SubscribeToContent(eventAggregator);
        }

        /// <summary>
        /// The page name that SetContent addresses. Derived classes set it in their constructor.
        /// </summary>
        public string ViewName { get; protected set; }

        public object Content
        {
            get { return Get<object>(); }
            private set { Set(value); }
        }

        /// <summary>
        /// Kept out of the constructor, because the SetContent payload holds a WPF control.
        /// </summary>
        private void SubscribeToContent(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<SetContent>().Subscribe(OnSetContent);
        }

        private void OnSetContent(Tuple<string, UserControl> content)
        {
            if (content.Item1 == ViewName)
            {
                Content = content.Item2;
            }
        }
    }
}
