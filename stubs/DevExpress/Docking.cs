// Stand-in for DevExpress WPF: docking. Layout items are tabs (Caption is the header, IsActive follows
// the selection); a DocumentGroup shows its documents as tabs (MDIStyle.Tabbed) or all at once in a
// grid (MDIStyle.MDI, arranged side by side or stacked by the MDI controller); the DockLayoutManager
// tracks the selected document as ActiveDockItem.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Docking
{
    public enum MDIStyle
    {
        Tabbed,
        MDI
    }

    public interface IMDIController
    {
        bool TileVertical(BaseLayoutItem item);

        bool TileHorizontal(BaseLayoutItem item);
    }

    /// <summary>
    /// Here the layout item derives from WPF's TabItem: Caption is copied into Header, and IsActive
    /// follows tab selection both ways. The DevExpress BaseLayoutItem is not a TabItem.
    /// </summary>
    public class BaseLayoutItem : TabItem
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption",
            typeof(object),
            typeof(BaseLayoutItem),
            new PropertyMetadata(null, (d, e) => ((BaseLayoutItem)d).Header = e.NewValue));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive",
            typeof(bool),
            typeof(BaseLayoutItem),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsActiveChanged));

        public object Caption
        {
            get { return GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            SetCurrentValue(IsActiveProperty, true);
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            SetCurrentValue(IsActiveProperty, false);
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                d.SetCurrentValue(IsSelectedProperty, true);
            }
        }
    }

    /// <summary>
    /// The body is empty in this stub, whereas the DevExpress DocumentPanel adds members of its
    /// own, such as its MDI location and size.
    /// </summary>
    public class DocumentPanel : BaseLayoutItem
    {
    }

    public class DocumentGroup : BaseLayoutItem
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable),
            typeof(DocumentGroup),
            new PropertyMetadata(null, (d, e) => ((DocumentGroup)d)._documents.ItemsSource = (IEnumerable)e.NewValue));

        public static readonly DependencyProperty ItemContainerStyleProperty = DependencyProperty.Register(
            "ItemContainerStyle",
            typeof(Style),
            typeof(DocumentGroup),
            new PropertyMetadata(null, (d, e) => ((DocumentGroup)d)._documents.ItemContainerStyle = (Style)e.NewValue));

        public static readonly DependencyProperty MDIStyleProperty = DependencyProperty.Register(
            "MDIStyle",
            typeof(MDIStyle),
            typeof(DocumentGroup),
            new PropertyMetadata(MDIStyle.Tabbed, (d, e) => ((DocumentGroup)d)._documents.SetMdi((MDIStyle)e.NewValue == MDIStyle.MDI)));

        private readonly DocumentTabs _documents = new DocumentTabs();

        public DocumentGroup()
        {
            // The group is not a tab itself: it only presents its documents.
            Focusable = false;
            Template = new ControlTemplate(typeof(DocumentGroup)) { VisualTree = new FrameworkElementFactory(typeof(ContentPresenter)) };
            Content = _documents;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Style ItemContainerStyle
        {
            get { return (Style)GetValue(ItemContainerStyleProperty); }
            set { SetValue(ItemContainerStyleProperty, value); }
        }

        public MDIStyle MDIStyle
        {
            get { return (MDIStyle)GetValue(MDIStyleProperty); }
            set { SetValue(MDIStyleProperty, value); }
        }

        public ItemCollection Items
        {
            get { return _documents.Items; }
        }

        internal bool Tile(int rows, int columns)
        {
            if (MDIStyle != MDIStyle.MDI)
            {
                return false;
            }

            _documents.ItemsPanel = DocumentTabs.Grid(rows, columns);
            return true;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // No tab behaviour (focus, selection) for the group itself.
        }
    }

    /// <summary>
    /// In this stub the manager is a plain ContentControl that only tracks the selected item and
    /// tiles through a fixed controller. The DevExpress DockLayoutManager also runs the docking
    /// layout itself, such as floating and auto-hide panels and saving and restoring the layout,
    /// none of which happens here.
    /// </summary>
    public class DockLayoutManager : ContentControl
    {
        public static readonly DependencyProperty ActiveDockItemProperty = DependencyProperty.Register(
            "ActiveDockItem",
            typeof(BaseLayoutItem),
            typeof(DockLayoutManager),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnActiveDockItemChanged));

        public DockLayoutManager()
        {
            MDIController = new TileController();
            AddHandler(Selector.SelectedEvent, new RoutedEventHandler(OnItemSelected), true);
            AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged), true);
        }

        public BaseLayoutItem ActiveDockItem
        {
            get { return (BaseLayoutItem)GetValue(ActiveDockItemProperty); }
            set { SetValue(ActiveDockItemProperty, value); }
        }

        public IMDIController MDIController { get; private set; }

        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as BaseLayoutItem;
            if (item != null)
            {
                SetCurrentValue(ActiveDockItemProperty, item);
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var documents = e.OriginalSource as DocumentTabs;
            if (documents != null && documents.SelectedIndex < 0)
            {
                SetCurrentValue(ActiveDockItemProperty, null);
            }
        }

        private static void OnActiveDockItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = e.NewValue as BaseLayoutItem;
            if (item != null)
            {
                item.SetCurrentValue(BaseLayoutItem.IsActiveProperty, true);
            }
        }

        /// <summary>TileVertical puts the documents side by side, TileHorizontal stacks them.</summary>
        private class TileController : IMDIController
        {
            public bool TileVertical(BaseLayoutItem item)
            {
                var group = item as DocumentGroup;
                return group != null && group.Tile(1, 0);
            }

            public bool TileHorizontal(BaseLayoutItem item)
            {
                var group = item as DocumentGroup;
                return group != null && group.Tile(0, 1);
            }
        }
    }

    /// <summary>
    /// The documents of a DocumentGroup. Tabbed: a plain TabControl. MDI: no tab strip; every
    /// DocumentPanel shows its caption and content in a grid cell.
    /// </summary>
    internal class DocumentTabs : TabControl
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private static readonly ControlTemplate MdiTemplate = (ControlTemplate)XamlReader.Parse(
            "<ControlTemplate xmlns='" + Presentation + "' TargetType='TabControl'><ItemsPresenter/></ControlTemplate>");

        private static readonly ControlTemplate MdiPanelTemplate = (ControlTemplate)XamlReader.Parse(
            "<ControlTemplate xmlns='" + Presentation + "' TargetType='TabItem'>" +
            "<Border Name='Frame' BorderBrush='Gray' BorderThickness='1' Margin='2'><DockPanel>" +
            "<ContentPresenter DockPanel.Dock='Top' ContentSource='Header' Margin='4,2'/>" +
            "<ContentPresenter ContentSource='Content'/></DockPanel></Border>" +
            "<ControlTemplate.Triggers><Trigger Property='IsSelected' Value='True'>" +
            "<Setter TargetName='Frame' Property='BorderBrush' Value='SteelBlue'/></Trigger></ControlTemplate.Triggers>" +
            "</ControlTemplate>");

        private bool _mdi;

        /// <summary>A UniformGrid panel; 0 rows or columns means as many as needed.</summary>
        internal static ItemsPanelTemplate Grid(int rows, int columns)
        {
            var grid = new FrameworkElementFactory(typeof(UniformGrid));
            grid.SetValue(UniformGrid.RowsProperty, rows);
            grid.SetValue(UniformGrid.ColumnsProperty, columns);
            return new ItemsPanelTemplate(grid);
        }

        internal void SetMdi(bool mdi)
        {
            _mdi = mdi;
            // A document's content can sit in one place only, so the place that gives it up is
            // rebuilt first: the tab control's content host for MDI, the panels for Tabbed.
            if (mdi)
            {
                Template = MdiTemplate;
                ItemsPanel = Grid(0, 0);
                ApplyTemplate();
            }

            for (var i = 0; i < Items.Count; i++)
            {
                var panel = ItemContainerGenerator.ContainerFromIndex(i) as BaseLayoutItem;
                if (panel != null)
                {
                    SetPanelTemplate(panel);
                    panel.ApplyTemplate();
                }
            }

            if (!mdi)
            {
                ClearValue(TemplateProperty);
                ClearValue(ItemsPanelProperty);
                ApplyTemplate();
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DocumentPanel();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BaseLayoutItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            SetPanelTemplate((BaseLayoutItem)element);
        }

        private void SetPanelTemplate(BaseLayoutItem panel)
        {
            if (_mdi)
            {
                panel.Template = MdiPanelTemplate;
            }
            else
            {
                panel.ClearValue(TemplateProperty);
            }
        }
    }
}
