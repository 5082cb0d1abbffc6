using System;
using System.Windows.Input;
using DevExpress.Xpf.Ribbon;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// One entry of the backstage menu: a separator, a tab showing the template named by Template,
    /// or a button running Command. Template and ItemStyle are resource keys.
    /// </summary>
    public class BackstageItemModel : ViewModelBase
    {
        public BackstageItemModel(RibbonStyle style)
            : base(Guid.Empty)
        {
        }

        public BackstageItemType ItemType
        {
            get { return Get<BackstageItemType>(); }
            set { Set(value); }
        }

        public string Name
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string Content
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string Template
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string ItemStyle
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
