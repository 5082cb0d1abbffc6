using DevExpress.Xpf.Ribbon;
using System.Windows;
using System.Windows.Input;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using DevExpress.Xpf.Docking;
using System.Linq;

namespace Brimerel.MIP.UI.App.WpfUI.Views
{
    // MainView
    // Description: GUI for main window infrastructure for skanit
    public partial class MainView
    {
        // Constructor
        // Description: Constructor which initializes datacontext
        public MainView(MainViewModel vm)
        {
            // The handler is attached before InitializeComponent, so it is already in place when
            // the XAML is loaded.
            DataContext = vm;
            vm.ArrangeWindows += Vm_ArrangeWindows;
            InitializeComponent();
            // Backstage gets the view model explicitly as well, since it may not inherit the
            // window's data context.
            Backstage.DataContext = vm;
        }

        // Vm_ArrangeWindows
        // Description: Sets style for the mdi documents
        private void Vm_ArrangeWindows(object sender, WindowStyle e)
        {
            // With a single document, tiling is pointless, so the group always stays tabbed
            // whatever style is requested.
            if (DocumentsGroup.Items.Count == 1)
            {
                DocumentsGroup.MDIStyle = MDIStyle.Tabbed;
                return;
            }

            switch (e)
            {
                case WindowStyle.Reset:
                    DocumentsGroup.MDIStyle = MDIStyle.Tabbed;
                    break;
                case WindowStyle.Horizontal:
                    DocumentsGroup.MDIStyle = MDIStyle.MDI;
                    //Not sure why, but it needs to be done twice to trigger the auto layout modes
                    MDIManager.MDIController.TileVertical(DocumentsGroup);
                    MDIManager.MDIController.TileVertical(DocumentsGroup);
                    break;
                case WindowStyle.Vertical:
                    DocumentsGroup.MDIStyle = MDIStyle.MDI;
                    //Not sure why, but it needs to be done twice to trigger the auto layout modes
                    MDIManager.MDIController.TileHorizontal(DocumentsGroup);
                    MDIManager.MDIController.TileHorizontal(DocumentsGroup);
                    break;
            }
        }

        // Backstage_OnPreviewKeyDown
        // Description: Closes backstage view on escape key
        private void Backstage_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The escape is consumed here and then re-raised as KeyDown once per presentation
                // source, so every open window receives it.
                e.Handled = true;

                //Make sure all window get the escape keydown event
                foreach (var source in PresentationSource.CurrentSources.Cast<PresentationSource>())
                {
                    // A timestamp of 0 is passed because the event is synthetic rather than coming
                    // from the device.
                    var eventArg = new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, e.Key) { RoutedEvent = KeyDownEvent };
                    ((UIElement)e.OriginalSource).RaiseEvent(eventArg);
                }
            }
        }

        // Ribbon_OnRibbonPopupMenuShowing
        // Description: to disable the qatbar context menu
        private void Ribbon_OnRibbonPopupMenuShowing(object sender, RibbonPopupMenuShowingEventArgs e)
        {
            // Cancelling every ribbon popup menu means no right-click menu appears on the quick
            // access toolbar.
            e.Cancel = true;
        }
    }
}
