using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// Base of a view model that owns a ribbon: its categories.
    /// </summary>
    public class DxRibbonViewModel : ViewModelBase, INotifyCollectionChanged
    {
        public DxRibbonViewModel()
            : base(Guid.NewGuid())
        {
            Categories = new ObservableCollection<CategoryModel>();
        }

        /// <summary>
        /// Not raised here: MainViewModel hides it with its own (new) event and raises that.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public ObservableCollection<CategoryModel> Categories { get; private set; }
    }
}
