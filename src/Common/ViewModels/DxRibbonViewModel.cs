using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// Base of a view model that owns a ribbon: its categories, each change of them raised as
    /// CollectionChanged.
    /// </summary>
    public class DxRibbonViewModel : ViewModelBase, INotifyCollectionChanged
    {
        public DxRibbonViewModel()
            : base(Guid.NewGuid())
        {
            Categories = new ObservableCollection<CategoryModel>();
            Categories.CollectionChanged += OnCategoriesChanged;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public ObservableCollection<CategoryModel> Categories { get; private set; }

        private void OnCategoriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
