/*
 * Holds the bindable state of one main-window document tab, with every property stored through the
 * inherited Get and Set. The constructor gives each tab save commands that can never run, so a
 * module that supports saving must assign its own commands.
 */
using System;
using System.Windows.Input;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// One document tab of the main window. Tag holds the view id.
    /// </summary>
    public class WorkspaceModel : ViewModelBase
    {
        /// <summary>
        /// The base gets Guid.Empty as its view id, so two tabs cannot be told apart by it; each
        /// tab's own id lives in Tag.
        /// </summary>
        public WorkspaceModel()
            : base(Guid.Empty)
        {
            // A tab whose module gives no save commands cannot be saved.
            var cannotSave = new RelayCommand(_ => { }, _ => false);
            // A single command object backs all three save slots. Its can-execute always returns
            // false, so the save entries stay unavailable until a module replaces them.
            SaveCommand = cannotSave;
            SaveAsCommand = cannotSave;
            SaveAsNewCommand = cannotSave;
        }

        public object Tag
        {
            get { return Get<object>(); }
            set { Set(value); }
        }

        public string Caption
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string ToolTip
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public object Content
        {
            get { return Get<object>(); }
            set { Set(value); }
        }

        public string ImageSrc
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public bool IsActive
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool IsSelected
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ICommand SaveCommand
        {
            get { return Get<ICommand>(); }
            set { Set(value); }
        }

        public ICommand SaveAsCommand
        {
            get { return Get<ICommand>(); }
            set { Set(value); }
        }

        public ICommand SaveAsNewCommand
        {
            get { return Get<ICommand>(); }
            set { Set(value); }
        }
    }
}
