using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Base of the view models: property values kept by name, change notification and the
    /// dispose pattern.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region fields

        /// <summary>
        /// Values of the properties that use Get and Set, by property name. Some are set from
        /// background threads, so every access is locked.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected bool _disposed;

        #endregion

        #region constructor

        public ViewModelBase(Guid viewId)
        {
            ViewId = viewId;
        }

        #endregion

        #region events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region properties

        public Guid ViewId { get; private set; }

        /// <summary>
        /// The application theme, shared by every view model through ThemeObject.DefaultInstance.
        /// </summary>
        public string Theme
        {
            get
            {
                return ThemeObject.DefaultInstance.Theme;
            }

            set
            {
                ThemeObject.DefaultInstance.Theme = value;
                OnPropertyChanged("Theme");
            }
        }

        #endregion

        #region public methods

        public virtual void Close()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region protected methods

        protected virtual void Dispose(bool disposing)
        {
            _disposed = true;
        }

        /// <summary>
        /// Returns the value stored for the property, or the type's default when none is stored.
        /// </summary>
        protected T Get<T>([CallerMemberName] string name = null)
        {
            lock (_values)
            {
                object value;
                return _values.TryGetValue(name, out value) ? (T)value : default(T);
            }
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged, only when it differs from the current one.
        /// </summary>
        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            lock (_values)
            {
                if (EqualityComparer<T>.Default.Equals(Get<T>(name), value))
                {
                    return;
                }

                _values[name] = value;
            }

            OnPropertyChanged(name);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property named by the expression, e.g. () => Width.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        #endregion
    }
}
