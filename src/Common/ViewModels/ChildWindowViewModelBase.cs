using System;
using System.Windows.Input;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// Base of a dialog view model: accept and cancel commands that hand AcceptCallBackParameter
    /// to the caller's callbacks, and IsOpen for the view.
    /// </summary>
    /// <typeparam name="T">The type passed to the callbacks, usually the derived class.</typeparam>
    public class ChildWindowViewModelBase<T> : ViewModelBase
    {
        private readonly Action<T> _acceptCallback;
        private readonly Action<T> _cancelCallback;

        public ChildWindowViewModelBase(Action<T> acceptCallback, Guid viewId)
            : this(acceptCallback, null, viewId)
        {
        }

        public ChildWindowViewModelBase(Action<T> acceptCallback, Action<T> cancelCallback, Guid viewId)
            : base(viewId)
        {
            _acceptCallback = acceptCallback;
            _cancelCallback = cancelCallback;
            AcceptCommand = new RelayCommand(_ => _acceptCallback(AcceptCallBackParameter), _ => CanExecuteAcceptCommand());
            CancelCommand = new RelayCommand(_ => Cancel());
        }

        public ICommand AcceptCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public bool IsOpen
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public T AcceptCallBackParameter { get; protected set; }

        public virtual bool CanExecuteAcceptCommand()
        {
            return true;
        }

        /// <summary>
        /// Without a cancel callback the dialog only closes itself.
        /// </summary>
        private void Cancel()
        {
            if (_cancelCallback != null)
            {
                _cancelCallback(AcceptCallBackParameter);
            }
            else
            {
                IsOpen = false;
            }
        }
    }
}
