// Stand-in for DevExpress WPF: the ribbon window, a ribbon control (a TabControl of ribbon pages)
// that raises RibbonPopupMenuShowing for its context menu, and the backstage (a TabControl shown
// while IsOpen, whose tab pages are built once and kept).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Ribbon
{
    public enum RibbonStyle
    {
        Office2010
    }

    public class DXRibbonWindow : Window
    {
    }

    public class RibbonPopupMenuShowingEventArgs : EventArgs
    {
        /// <summary>True keeps the popup menu from opening.</summary>
        public bool Cancel { get; set; }
    }

    public delegate void RibbonPopupMenuShowingEventHandler(object sender, RibbonPopupMenuShowingEventArgs e);

    /// <summary>Shows the ribbon pages as tabs; each page's content is its groups.</summary>
    public class RibbonControl : TabControl
    {
        public event RibbonPopupMenuShowingEventHandler RibbonPopupMenuShowing;

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            var args = new RibbonPopupMenuShowingEventArgs();
            var handler = RibbonPopupMenuShowing;
            if (handler != null)
            {
                handler(this, args);
            }

            if (args.Cancel)
            {
                e.Handled = true;
                return;
            }

            base.OnContextMenuOpening(e);
        }
    }

    /// <summary>
    /// The application menu: tabs (and other items) down the side, the selected tab's content beside
    /// them. It is visible only while IsOpen; Escape closes it. Each tab's page is built from the
    /// ContentTemplateSelector, with the item as its DataContext, as soon as the item is there, and
    /// the same page is shown whenever the tab is selected.
    /// </summary>
    public class BackstageViewControl : TabControl
    {
        private readonly Dictionary<object, FrameworkElement> _pages = new Dictionary<object, FrameworkElement>();

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(BackstageViewControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        public BackstageViewControl()
        {
            TabStripPlacement = Dock.Left;
            Visibility = Visibility.Collapsed;
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            BuildPages();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            BuildPages();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var page = PageOf(item);
            if (page != null)
            {
                ((TabItem)element).Content = page;
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            // The kept page is free for the item's next container.
            ((TabItem)element).Content = null;
            base.ClearContainerForItemOverride(element, item);
        }

        private void BuildPages()
        {
            foreach (var item in Items)
            {
                PageOf(item);
            }
        }

        /// <summary>The item's page, built on first call; null for an item without a template.</summary>
        private FrameworkElement PageOf(object item)
        {
            FrameworkElement page;
            if (!_pages.TryGetValue(item, out page) && ContentTemplateSelector != null)
            {
                var template = ContentTemplateSelector.SelectTemplate(item, this);
                if (template != null)
                {
                    page = new ContentPresenter { Content = item, ContentTemplate = template, DataContext = item };
                    page.ApplyTemplate();
                    _pages[item] = page;
                }
            }

            return page;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape && IsOpen)
            {
                SetCurrentValue(IsOpenProperty, false);
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var backstage = (BackstageViewControl)d;
            backstage.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
            if (backstage.IsOpen)
            {
                // Keyboard focus moves in, so Escape reaches the backstage.
                backstage.Focus();
            }
        }
    }
}
