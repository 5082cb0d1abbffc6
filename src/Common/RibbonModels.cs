/*
 * Models of the ribbon for data binding: a category holds pages, a page holds groups, and a group
 * holds buttons. Each model stores its values through ViewModelBase's Get and Set, so every change
 * raises PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// A ribbon category: its pages.
    /// </summary>
    public class CategoryModel : ViewModelBase
    {
        /// <summary>
        /// No view is tied to a ribbon model, so the view id is Guid.Empty.
        /// </summary>
        public CategoryModel()
            : base(Guid.Empty)
        {
            // Get returns null until a value is set, so each constructor assigns an empty
            // collection to start with.
            Pages = new ObservableCollection<PageModel>();
        }

        public ObservableCollection<PageModel> Pages
        {
            get { return Get<ObservableCollection<PageModel>>(); }
            set { Set(value); }
        }
    }

    /// <summary>
    /// A ribbon page: its groups, and whether it is the page shown.
    /// </summary>
    public class PageModel : ViewModelBase
    {
        public PageModel()
            : base(Guid.Empty)
        {
            // Replacing Groups later raises PropertyChanged, while adding to it raises only the
            // collection's own notifications.
            Groups = new ObservableCollection<PageGroupModel>();
        }

        public string Caption
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public bool IsSelected
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ObservableCollection<PageGroupModel> Groups
        {
            get { return Get<ObservableCollection<PageGroupModel>>(); }
            set { Set(value); }
        }
    }

    /// <summary>
    /// A group of buttons on a ribbon page.
    /// </summary>
    public class PageGroupModel : ViewModelBase
    {
        public PageGroupModel()
            : base(Guid.Empty)
        {
            Buttons = new ObservableCollection<BarButtonModel>();
        }

        public string Caption
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public ObservableCollection<BarButtonModel> Buttons
        {
            get { return Get<ObservableCollection<BarButtonModel>>(); }
            set { Set(value); }
        }
    }

    /// <summary>
    /// A ribbon button: its text, its Hint and the command it runs.
    /// </summary>
    public class BarButtonModel : ViewModelBase
    {
        public BarButtonModel()
            : base(Guid.Empty)
        {
        }

        public string Content
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string Hint
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public ICommand Command
        {
            get { return Get<ICommand>(); }
            set { Set(value); }
        }
    }
}
