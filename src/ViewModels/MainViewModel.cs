/*
 * Hosts the main window's state: workspace tabs, ribbon categories, backstage menu, notifications,
 * startup-check dialogs and the save, open and help commands. Most work arrives as Prism
 * aggregator events that the constructor subscribes to, and the handlers change bound properties
 * or publish further events. Tabs are WorkspaceModel entries keyed by a Guid in Tag, and other
 * parts of the program reach them through the tab methods. ActiveWorkspaceItem links the docking
 * layout's active item back to its model, and both the save commands and the window title depend
 * on it. Dispose sets a flag that stops startup dialogs from removing themselves while they are
 * being disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using Microsoft.Practices.Prism.Events;
using Microsoft.Win32;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Common.UserControls.ChildWindow;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    public partial class MainViewModel : DxRibbonViewModel
    {
        #region Fields

        /// <summary>
        /// Number of ribbon categories right after CreateRibbonViewModel. Categories below this
        /// index are defaults and are never removed by UpdateRibbonCategories.
        /// </summary>
        private readonly int _defaultRibbonCatCount;
        private readonly IEventAggregator _eventAggregator;
        private readonly NotificationViewModel _notificationModel;
        private readonly IFacadeFactory _facadeFactory;
        private readonly ISessionBrowserFacade _sessionBrowserFacade;
        private readonly ILog _log;
        private readonly ApplicationVersion _applicationVersion;
        private readonly IAuthorization _authorization;
        /// <summary>
        /// Guids registered through AddBackstageId; duplicates are kept and HasInBackstage only
        /// checks membership.
        /// </summary>
        private readonly List<Guid> _backstageItems = new List<Guid>();
        /// <summary>
        /// Set at the start of Dispose so that startup dialog callbacks stop changing
        /// StartupCheckDialogs while it is being walked.
        /// </summary>
        private bool _disposing;
        /// <summary>
        /// Session paths waiting for the first recent-sessions event; RecentSessionsLoaded opens
        /// them and then clears and nulls this list.
        /// </summary>
        private List<string> _sessionsToBeOpened;
        /// <summary>
        /// Backing field for ActiveWorkspaceItem; the setter reads its old value before replacing
        /// it.
        /// </summary>
        private BaseLayoutItem _activeWorkspaceItem;
        private ChildWindowContent _childWindowContent;

        #endregion

        #region Constructors

        public MainViewModel(
            IEventAggregator eventAggregator,
            IFacadeFactory facadeFactory,
            ILog log,
            ApplicationVersion applicationVersion,
            IAuthorization authorization)
        {
            // Created before anything else, because the tab methods and the save predicates all
            // search this collection.
            WorkspaceItems = new ObservableCollection<WorkspaceModel>();

            _eventAggregator = eventAggregator;
            _facadeFactory = facadeFactory;
            _log = log;
            _applicationVersion = applicationVersion;
            _authorization = authorization;
            _disposing = false;

            // RecentSessionsLoaded is attached here and detaches itself after its first call, so
            // any pending sessions are opened once, when recent sessions have loaded.
            _sessionBrowserFacade = _facadeFactory.GetSessionBrowserFacade();
            _sessionBrowserFacade.GetRecentSessionsEvent += RecentSessionsLoaded;

            // Create dialogs viewmodels
            _notificationModel = new NotificationViewModel();
            // Assigned through the base class Set, so bindings see the collection that
            // startup-check messages later add dialogs to.
            StartupCheckDialogs = new ObservableCollection<StartupCheckDialogViewModel>();

            // User name
            UserName = AuthenticationManager.GetCurrentUserName();

            // Create commands
            OpenSessionBrowserCommand = new RelayCommand(
                _ => OpenSessionBrowser(),
                CanOpenSessionBrowser);
            // Enabled state comes from CanOpenCloudLibraryBrowser, declared elsewhere in the
            // class; the action publishes a Library request.
            OpenCloudLibraryBrowserCommand = new RelayCommand(_ => OpenCloudLibraryBrowser(), CanOpenCloudLibraryBrowser);

            // notification
            ShowHideNotification = new RelayCommand(_ => ChangeNotificationVisibility());

            // save commands
            SaveCurrentWorkspaceCommand = new RelayCommand(_ => SaveWorkspaceItem(), _ => CanSaveWorkSpaceItem());
            // All three save commands act on the active tab, and each is enabled only when that
            // tab's own matching command can run.
            SaveAsCurrentWorkspaceCommand = new RelayCommand(_ => SaveWorkspaceAsItem(), _ => CanSaveAsWorkSpaceItem());
            SaveAsNewCurrentWorkspaceCommand = new RelayCommand(_ => SaveWorkspaceAsNewItem(), _ => CanSaveAsNewWorkSpaceItem());

            // Help
            OpenHelpCommand = new RelayCommand(_ => OpenHelp());

            // Wire events
            _eventAggregator.GetEvent<ApplicationMenuVisibility>().Subscribe(
                isOpen =>
                {
                    // Keeps the backstage menu open or closed in step with whoever publishes the
                    // visibility event.
                    IsApplicationMenuOpen = isOpen;
                });

            // Delivered on a background thread; the name is applied through the base class Set.
            _eventAggregator.GetEvent<UserLoggedIn>().Subscribe(
                (user) =>
                {
                    UserName = user.DisplayName;
                }, ThreadOption.BackgroundThread);

            // New ribbon categories replace every non-default category; see
            // UpdateRibbonCategories.
            _eventAggregator.GetEvent<SetToRibbon>().Subscribe(
                (categories) => UpdateRibbonCategories(categories));

            // Runs on the UI thread because every branch either shows a modal DXMessageBox or
            // updates the notification model.
            _eventAggregator.GetEvent<SendMessage>().Subscribe(
                (message) =>
                {
                    // No application means no main window to own a message box, so the message is
                    // dropped.
                    if (Application.Current == null)
                    {
                        return;
                    }

                    var parent = Application.Current.MainWindow;
                    // Recovered sessions: list every path, ask once, and on Yes publish an open
                    // request for each path.
                    if (message != null && message.SendMessageType == SendMessagePayload.MessageType.RecoveredSessions)
                    {
                        var messageBoxText = new StringBuilder();
                        // Countdown that puts line breaks between paths but not after the last.
                        // For paths A and B the text becomes "A\nB", then two AppendLines add a
                        // blank line before the prompt.
                        var count = message.Items.Count;
                        foreach (var item in message.Items)
                        {
                            messageBoxText.Append(item);
                            if (--count > 0)
                            {
                                messageBoxText.AppendLine();
                            }
                        }

                        messageBoxText.AppendLine();
                        messageBoxText.AppendLine();
                        messageBoxText.AppendLine(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.OpenRecoveredSessions);

                        if (DXMessageBox.Show(
                            parent,
                            messageBoxText.ToString(),
                            Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.RecoveredSessions,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            foreach (var item in message.Items)
                            {
                                // Session is null and only the file path is given, so the receiver
                                // loads the session from disk.
                                _eventAggregator.GetEvent<OpenSessionView>().Publish(
                                    new OpenSessionViewPayload
                                    {
                                        Session = null,
                                        SessionFileFullPath = item
                                    });
                            }
                        }
                    }
                    else if (message != null && message.SendMessageType == SendMessagePayload.MessageType.AppError)
                    {
                        // Application errors always get a modal error box owned by the main
                        // window, whatever IsPopUp says.
                        DXMessageBox.Show(parent, message.Message, message.Caption,  MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else if (message != null && message.IsPopUp)
                    {
                        // Picks the box icon from the message type; any type not listed shows no
                        // icon.
                        MessageBoxImage image;
                        switch (message.SendMessageType)
                        {
                            case SendMessagePayload.MessageType.Information:
                                image = MessageBoxImage.Information;
                                break;
                            case SendMessagePayload.MessageType.Error:
                                image = MessageBoxImage.Error;
                                break;
                            case SendMessagePayload.MessageType.Warning:
                                image = MessageBoxImage.Warning;
                                break;
                            default:
                                image = MessageBoxImage.None;
                                break;
                        }

                        // This overload is called without the main window as owner, unlike the two
                        // boxes above.
                        DXMessageBox.Show(message.Message, message.Caption, MessageBoxButton.OK, image);
                    }
                    else
                    {
                        // Messages that are not pop-ups go to the notification panel; a null
                        // message is ignored.
                        if (message != null)
                        {
                            _notificationModel.AddMessage(message.Message, message.SendMessageType);
                        }
                    }
                }, ThreadOption.UIThread);

            _eventAggregator.GetEvent<StartupCheckMessage>().Subscribe(
                (l) =>
                {
                    // One callback serves both dialog results: it closes the dialog and removes it
                    // from the bound list, unless disposal has started.
                    Action<StartupCheckDialogViewModel> closeAndRemove = d =>
                    {
                        if (_disposing)
                        {
                            return;
                        }

                        d.IsOpen = false;
                        StartupCheckDialogs.Remove(d);
                    };

                    // Item1 and Item2 of the message tuple and this view's ViewId are passed to
                    // the dialog.
                    var dialog = new StartupCheckDialogViewModel(l.Item1, l.Item2, closeAndRemove, closeAndRemove, ViewId);
                    StartupCheckDialogs.Add(dialog);

                    // The dialog is added to the list first, and IsOpen is then set through
                    // DispatcherHelper rather than in this handler.
                    DispatcherHelper.ExecuteInBackground(() => { dialog.IsOpen = true; });
                }, ThreadOption.UIThread);

            // Background delivery; the text is applied through Set like the other bound
            // properties.
            _eventAggregator.GetEvent<StatusBarMessage>().Subscribe(
                (string message) =>
                {
                    InstrumentMessage = message;
                }, ThreadOption.BackgroundThread);

            // The notification window is closed when the application announces it is closing.
            _eventAggregator.GetEvent<ApplicationClosing>().Subscribe(
                _ =>
                {
                    if (_notificationModel != null)
                    {
                        _notificationModel.Close();
                    }
                });

            // create the default ribbon components
            CreateRibbonViewModel();
            // Must be read after CreateRibbonViewModel, because categories added later count as
            // replaceable.
            _defaultRibbonCatCount = Categories.Count;

            // create backstage components
            BackstageMenuItems = new ObservableCollection<BackstageItemModel>();
            // BackstageMenuItems must exist before this call, since the helpers add to it.
            CreateBackstageItems();


            // Class handler for every Window, with handledEventsToo set to true, so F1 opens help
            // even after another control has handled the key release.
            EventManager.RegisterClassHandler(
                typeof(Window),
                Keyboard.KeyUpEvent,
                new KeyEventHandler(OpenHelpHandler),
                true);
        }

        #endregion

        #region properties

        /// <summary>
        /// Raised with the chosen layout style by the window-arrangement methods.
        /// </summary>
        public event EventHandler<Views.WindowStyle> ArrangeWindows;

        /// <summary>
        /// Declared with new, so it hides the base class event; UpdateRibbonCategories raises this
        /// one for each removed category.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Also hides a base member; raised with a Remove action for each removed category.
        /// </summary>
        public new event NotifyCollectionChangedEventHandler CollectionChanged;

        public RelayCommand OpenSessionBrowserCommand { get; private set; }

        public RelayCommand OpenCloudLibraryBrowserCommand { get; private set; }

        public RelayCommand SaveCurrentWorkspaceCommand { get; private set; }

        public RelayCommand SaveAsCurrentWorkspaceCommand { get; private set; }

        public RelayCommand SaveAsNewCurrentWorkspaceCommand { get; private set; }

        public RelayCommand ShowHideNotification { get; set; }

        public RelayCommand OpenHelpCommand { get; private set; }

        public IList<StartupCheckDialogViewModel> StartupCheckDialogs
        {
            get
            {
                return Get<IList<StartupCheckDialogViewModel>>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Raises the change notification only when a different object is assigned; assigning the
        /// same instance does nothing.
        /// </summary>
        public ChildWindowContent DialogContent
        {
            get
            {
                return _childWindowContent;
            }

            set
            {
                if (value != _childWindowContent)
                {
                    _childWindowContent = value;
                    OnPropertyChanged(() => DialogContent);
                }
            }
        }

        public string UserName
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public string InstrumentMessage
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public bool IsApplicationMenuOpen
        {
            get
            {
                return Get<bool>();
            }

            set
            {
                Set(value);
            }
        }

        public int BackstageSelectedTabIndex
        {
            get
            {
                return Get<int>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// The docking layout's active item. A change publishes the new title, updates the
        /// IsSelected flags and then stores the value.
        /// </summary>
        public BaseLayoutItem ActiveWorkspaceItem
        {
            get
            {
                return _activeWorkspaceItem;
            }

            set
            {
                if (_activeWorkspaceItem != value)
                {
                    // A null item or null caption publishes an empty title.
                    var titleValue = value != null && value.Caption != null ? value.Caption.ToString() : string.Empty;                                        
                    _eventAggregator.GetEvent<TitleChangeRequest>().Publish(titleValue);
                    // Runs before the field is overwritten, so the old item is still known and can
                    // be deselected.
                    HandleWorkspaceChange(_activeWorkspaceItem, value);
                    _activeWorkspaceItem = value;
                    OnPropertyChanged("ActiveWorkspaceItem");
                }
            }
        }

        public NotificationViewModel NotificationModel
        {
            get
            {
                return _notificationModel;
            }
        }

        public ObservableCollection<WorkspaceModel> WorkspaceItems { get; set; }

        public ObservableCollection<BackstageItemModel> BackstageMenuItems { get; set; }
        #endregion

        #region public and internal

        /// <summary>
        /// Adds a tab model whose Tag holds tabId; every other tab method finds tabs by unboxing
        /// Tag as a Guid, so Tag must be null or a Guid.
        /// </summary>
        public void CreateTab(Guid tabId, string tabTitle, string toolTip, string imageSrc, UserControl item)
        {
            // Blank or whitespace tooltips are stored as null.
            if (string.IsNullOrWhiteSpace(toolTip))
            {
                toolTip = null;
            }

            WorkspaceItems.Add(
                new WorkspaceModel
                {
                    Tag = tabId,
                    Caption = tabTitle,
                    ToolTip = toolTip,
                    Content = item,
                    ImageSrc = imageSrc
                });
        }

        /// <summary>
        /// Single throws if no tab, or more than one tab, has this id, so callers must create the
        /// tab first.
        /// </summary>
        public void SetContentToTab(Guid tabId, UserControl item)
        {
            var tab = WorkspaceItems.Single(t => t.Tag != null && (Guid)t.Tag == tabId);
            tab.Content = item;
        }

        public void RenameTab(Guid tabId, string tabTitle, string toolTip, string imageSrc)
        {
            // A missing id is ignored, but SingleOrDefault still throws when two tabs share the
            // id.
            var model = WorkspaceItems.SingleOrDefault(t => t.Tag != null && (Guid)t.Tag == tabId);
            if (model == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(toolTip))
            {
                toolTip = null;
            }

            model.Caption = tabTitle;
            model.ToolTip = toolTip;
            model.ImageSrc = imageSrc;

            // Republishes the active item's caption, whichever tab was renamed, so the title
            // follows a rename of the active tab.
            var titleValue = ActiveWorkspaceItem != null && ActiveWorkspaceItem.Caption != null ? ActiveWorkspaceItem.Caption.ToString() : string.Empty;
            _eventAggregator.GetEvent<TitleChangeRequest>().Publish(titleValue);
        }

        public void RemoveTab(Guid tabId)
        {
            // Unknown ids are ignored.
            var tab = WorkspaceItems.SingleOrDefault(t => t.Tag != null && (Guid)t.Tag == tabId);
            if (tab != null)
            {
                WorkspaceItems.Remove(tab);
            }
        }

        /// <summary>
        /// Only sets IsActive on the model; unknown ids are ignored.
        /// </summary>
        public void SetAsActive(Guid tabId)
        {
            var model = WorkspaceItems.SingleOrDefault(t => t.Tag != null && (Guid)t.Tag == tabId);
            if (model != null)
            {
                model.IsActive = true;
            }
        }

        public bool HasTab(Guid tabId)
        {
            return WorkspaceItems.Any(t => t.Tag != null && (Guid)t.Tag == tabId);
        }

        /// <summary>
        /// Opens the backstage and picks a tab index: the recent view gives 0, the settings view
        /// gives 1, and any other name falls back to 0.
        /// </summary>
        public void OpenApplicationMenu(string selectedTab)
        {
            IsApplicationMenuOpen = true;

            var tabIndex = 0;
            if (selectedTab == ViewNames.RECENT_BACKSTAGE)
            {
                tabIndex = 0;
            }
            else if (selectedTab == ViewNames.SETTINGS_BACKSTAGE)
            {
                tabIndex = 1;
            }

            BackstageSelectedTabIndex = tabIndex;
        }

        public void AddBackstageId(Guid viewId)
        {
            _backstageItems.Add(viewId);
        }

        public bool HasInBackstage(Guid guid)
        {
            return _backstageItems.Contains(guid);
        }

        /// <summary>
        /// Keeps the list reference; RecentSessionsLoaded later opens and clears it.
        /// </summary>
        public void SetSessionsToBeOpened(List<string> sessions)
        {
            _sessionsToBeOpened = sessions;
        }

        /// <summary>
        /// Only names ending in ".skax" (case-sensitive) are published as session opens; other
        /// names are ignored.
        /// </summary>
        public void OpenSession(string fileName)
        {
            if (fileName.EndsWith(".skax"))
            {
                _eventAggregator.GetEvent<OpenSessionView>().Publish(
                    new OpenSessionViewPayload
                    {
                        Session = null,
                        SessionFileFullPath = fileName
                    });
            }
        }
        #endregion

        #region protected

        /// <summary>
        /// Cleanup runs once, guarded by _disposed, and only on an explicit Dispose; the base class
        /// always gets the call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Must come before the dialogs are disposed, so that their close callbacks
                    // leave StartupCheckDialogs unchanged during ForEach.
                    _disposing = true;

                    if (StartupCheckDialogs != null && StartupCheckDialogs.Any())
                    {
                        StartupCheckDialogs.ForEach(d => d.Dispose());
                    }

                    _notificationModel.Dispose();

                    // Detaches the recent-sessions handler in case it never ran and detached
                    // itself.
                    _sessionBrowserFacade.GetRecentSessionsEvent -= RecentSessionsLoaded;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Fires once: it opens each pending path through OpenSession, so non-.skax names are
        /// skipped, and then detaches itself. A list set after this runs is not opened here.
        /// </summary>
        private void RecentSessionsLoaded(object sender, GenericEvent<IEnumerable<Brimerel.MIP.Platform.Domain.FileSerialization.RecentSessionPersistClass>> e)
        {
            if (_sessionsToBeOpened != null)
            {
                foreach (var sessionFileName in _sessionsToBeOpened)
                {
                    OpenSession(sessionFileName);
                }

                _sessionsToBeOpened.Clear();
                _sessionsToBeOpened = null;
            }

            _sessionBrowserFacade.GetRecentSessionsEvent -= RecentSessionsLoaded;
        }
        /// <summary>
        /// The top items are added first, so they come before the separator, information tab and
        /// exit button in BackstageMenuItems.
        /// </summary>
        private void CreateBackstageItems()
        {
            CreateBackstageItemsTop();
            CreateBackstageItemsBottom();
        }

        /// <summary>
        /// Adds a separator, the information tab and an Exit button that closes the main window.
        /// </summary>
        private void CreateBackstageItemsBottom()
        {
            BackstageMenuItems.Add(new BackstageItemModel(RibbonStyle.Office2010)
            {
                ItemType = BackstageItemType.Separator
            });

            BackstageMenuItems.Add(new BackstageItemModel(RibbonStyle.Office2010)
            {
                ItemType = BackstageItemType.Tab,
                Name = "InformationBackstageTab",
                Content = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemInformationContent,
                Template = "InformationBackstageTemplate"
            });

            BackstageMenuItems.Add(new BackstageItemModel(RibbonStyle.Office2010)
            {
                ItemType = BackstageItemType.Button,
                Content = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemExitContent,
                ItemStyle = "BackStageButtonItemExitStyle",
                Command = new RelayCommand(_ => Application.Current.MainWindow.Close())
            });
        }

        #region ribbon

        /// <summary>
        /// Replaces every category after the defaults with the given ones, keeps the page selection
        /// if it survives, and otherwise selects a page.
        /// </summary>
        private void UpdateRibbonCategories(IList<CategoryModel> categories)
        {
            // Captured before removal so the check below can tell whether the selected page was in
            // a removed category.
            PageModel selectedPage = Categories.SelectMany(c => c.Pages).FirstOrDefault(p => p.IsSelected);

            // Removes Count minus the default count categories, always at the first non-default
            // index. With 7 categories and 4 defaults, index 4 is removed three times.
            for (int i = Categories.Count, j = _defaultRibbonCatCount; j < i; j++)
            {
                Categories.RemoveAt(_defaultRibbonCatCount);
                // The hiding CollectionChanged and PropertyChanged events are raised once for each
                // removal.
                var collectionChanged = CollectionChanged;
                if (collectionChanged != null)
                {
                    collectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove));
                }

                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs("Categories"));
                }
            }
            // If the previously selected page is still present, which can only be in a default
            // category, it stays selected. If it was removed with its category, it is cleared so
            // that the first page of a newly added category gets selected below.
            if (!Categories.SelectMany(c => c.Pages).Contains(selectedPage))
            {
                selectedPage = null;
            }

            // Null entries in the incoming list are skipped.
            var validCategories = categories.Where(c => c != null);
            foreach (var category in validCategories)
            {
                Categories.Add(category);
            }

            if (selectedPage == null)
            {
                // Prefers the first page of the first added category. With 4 defaults and two
                // added, that is Categories[4]; if none were added it falls back to the first
                // category, and First throws if Categories is empty.
                var defaultPage = Categories.Count > _defaultRibbonCatCount
                                      ? Categories[_defaultRibbonCatCount].Pages.FirstOrDefault()
                                      : Categories.First().Pages.FirstOrDefault();
                if (defaultPage != null)
                {
                    defaultPage.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Reached from OpenHelpCommand and from the F1 class handler.
        /// </summary>
        private void OpenHelp()
        {
            try
            {
                // The help file is opened from the program's folder, whatever the working
                // directory. Any failure is shown to the user instead of being thrown.
                Process.Start(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SkanIt.chm"));
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message);
            }
        }
        
        private void OpenSettings()
        {
            OpenSettingsWindow();
        }

        /// <summary>
        /// Opens an existing session
        /// </summary>
        private void OpenSessionBrowser()
        {
            // Multi-select dialog over four file types, defaulting to session files.
            var dialog = new OpenFileDialog
            {
                Filter = "SkanIt session file (*.skax)|*.skax|SkanIt data file (*.ska)|*.ska|Multiskan GO data file (*.txt)|*.txt|Multiskan Sky data file (*.msky)|*.msky",
                DefaultExt = ".skax",
                RestoreDirectory = false,
                Multiselect = true
            };

            var dialogResult = dialog.ShowDialog();
            // ShowDialog returns null or false when the user cancels, and then nothing happens.
            if (dialogResult.HasValue && dialogResult.Value && dialog.FileNames != null && dialog.FileNames.Any())
            {
                // The branch is chosen by FileName, the first selected file. If it is a session,
                // every selected file goes through OpenSession and only .skax files open;
                // otherwise only that first file is passed to the session browser as a plate
                // reader file.
                if (dialog.FileName.EndsWith(".skax"))
                {
                    foreach (var fileName in dialog.FileNames)
                    {
                        OpenSession(fileName);
                    }
                }
                else
                {
                    _eventAggregator.GetEvent<OpenSessionBrowser>().Publish(new Tuple<SessionBrowserViewType, object>(SessionBrowserViewType.SessionFromPlateReader, dialog.FileName));
                }
            }
        }

        /// <summary>
        /// Opens the cloud library
        /// </summary>
        private void OpenCloudLibraryBrowser()
        {
            _eventAggregator.GetEvent<OpenSessionBrowser>().Publish(new Tuple<SessionBrowserViewType, object>(SessionBrowserViewType.Library, null));
        }

        private void OpenSettingsWindow()
        {
            _eventAggregator.GetEvent<OpenSettingsWindow>().Publish(null);
        }

        /// <summary>
        /// Sends the request to the active tab's own SaveCommand.
        /// </summary>
        private void SaveWorkspaceItem()
        {
            if (ActiveWorkspaceItem  != null && ActiveWorkspaceItem.Tag is Guid)
            {
                // Finds the model whose Tag is == to the active layout item's Tag; with no match,
                // nothing is saved.
                var item = WorkspaceItems.FirstOrDefault(i => i.Tag == ActiveWorkspaceItem.Tag);
                if (item != null)
                {
                    item.SaveCommand.Execute(null);
                }
            }
        }

        private void SaveWorkspaceAsItem()
        {
            if (ActiveWorkspaceItem != null && ActiveWorkspaceItem.Tag is Guid)
            {
                var item = WorkspaceItems.FirstOrDefault(i => i.Tag == ActiveWorkspaceItem.Tag);
                if (item != null)
                {
                    item.SaveAsCommand.Execute(null);
                }
            }
        }

        private void SaveWorkspaceAsNewItem()
        {
            if (ActiveWorkspaceItem != null && ActiveWorkspaceItem.Tag is Guid)
            {
                var item = WorkspaceItems.FirstOrDefault(i => i.Tag == ActiveWorkspaceItem.Tag);
                if (item != null)
                {
                    item.SaveAsNewCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Three checks in order: a Guid-tagged active item, saving rights for any activity of the
        /// Saving kind, and the tab's own SaveCommand.CanExecute.
        /// </summary>
        private bool CanSaveWorkSpaceItem()
        {
            if (ActiveWorkspaceItem == null || !(ActiveWorkspaceItem.Tag is Guid))
            {
                return false;
            }

            if (!_authorization.HasRightsForAny(Activity.Saving))
            {
                return false;
            }

            var item = WorkspaceItems.FirstOrDefault(i => i.Tag == ActiveWorkspaceItem.Tag);
            return item != null && item.SaveCommand.CanExecute(null);
        }

        /// <summary>
        /// Same checks as CanSaveWorkSpaceItem, ending with SaveAsCommand.
        /// </summary>
        private bool CanSaveAsWorkSpaceItem()
        {
            if (ActiveWorkspaceItem == null || !(ActiveWorkspaceItem.Tag is Guid))
            {
                return false;
            }

            if (!_authorization.HasRightsForAny(Activity.Saving))
            {
                return false;
            }

            var item = WorkspaceItems.FirstOrDefault(i => i.Tag == ActiveWorkspaceItem.Tag);
            return item != null && item.SaveAsCommand.CanExecute(null);
        }

        /// <summary>
        /// Same checks again, ending with SaveAsNewCommand.
        /// </summary>
        private bool CanSaveAsNewWorkSpaceItem()
        {
            if (ActiveWorkspaceItem == null || !(ActiveWorkspaceItem.Tag is Guid))
            {
                return false;
            }

            if (!_authorization.HasRightsForAny(Activity.Saving))
            {
                return false;
            }

            var item = WorkspaceItems.FirstOrDefault(i => i.Tag == ActiveWorkspaceItem.Tag);
            return item != null && item.SaveAsNewCommand.CanExecute(null);
        }

        /// <summary>
        /// Toggles the panel: visible becomes hidden, and any other visibility becomes visible.
        /// </summary>
        private void ChangeNotificationVisibility()
        {
            if (_notificationModel.Visibility == Visibility.Visible)
            {
                _notificationModel.SetVisibility.Execute(false);
            }
            else
            {
                _notificationModel.SetVisibility.Execute(true);
            }
        }

        /// <summary>
        /// Moves IsSelected from the old tab model to the new one. A missing old model is skipped,
        /// but Single throws if the new item's Tag matches no model or more than one.
        /// </summary>
        private void HandleWorkspaceChange(BaseLayoutItem oldItem, BaseLayoutItem newItem)
        {
            if (oldItem != null && oldItem.Tag is Guid)
            {
                var oldItemModel = WorkspaceItems.FirstOrDefault(i => i.Tag == oldItem.Tag);
                if (oldItemModel != null)
                {
                    oldItemModel.IsSelected = false;
                }
            }

            if (newItem != null && newItem.Tag is Guid)
            {
                var newItemModel = WorkspaceItems.Single(i => i.Tag == newItem.Tag);
                newItemModel.IsSelected = true;
            }
        }

        #endregion

        /// <summary>
        /// Publishes the product id with a communication protocol, which is empty unless one is
        /// given.
        /// </summary>
        private void CreateNewSession(string productId, string commProtocol = "")
        {
            _eventAggregator.GetEvent<CreateNewSession>().Publish(new Tuple<string, string>(productId, commProtocol));
        }

        /// <summary>
        /// Only F1 opens help; other keys pass through.
        /// </summary>
        private void OpenHelpHandler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                OpenHelp();
            }
        }

        /// <summary>
        /// Each of these helpers looks up a product with a fixed number and name through
        /// InstrumentIdentification.GetProduct and starts a session with the default protocol.
        /// </summary>
        private void CreateNewDefaultSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(0, string.Empty));
        }

        private void CreateNewMultiskanFcSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(357, "Multiskan&FC"));
        }

        private void CreateNewMultiskanGoSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(1510, "Multiskan&GO"));
        }

        private void CreateNewMultiskanSkySession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(1530, "Multiskan&Sky"));
        }

        private void CreateNewAccuSkanSkySession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(1540, "accuSkan&Sky"));
        }

        private void CreateNewVarioskanSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(3001, "Varioskan"));
        }

        private void CreateNewVarioskanLuxSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(3020, "VarioskanLUX"));
        }

        private void CreateNewFluoroskanSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(374, "Fluoroskan"));
        }

        private void CreateNewFluoroskanFlSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(374, "FluoroskanFL"));
        }

        private void CreateNewLuminoskanSession()
        {
            CreateNewSession(InstrumentIdentification.GetProduct(392, "Luminoskan"));
        }

        /// <summary>
        /// These wrappers take a command parameter, fit the command predicate signature and ignore
        /// the parameter.
        /// </summary>
        private bool CanSave(object parameter)
        {
            return CanSaveWorkSpaceItem();
        }

        private bool CanSaveAs(object parameter)
        {
            return CanSaveAsWorkSpaceItem();
        }

        private bool CanSaveAsNew(object parameter)
        {
            return CanSaveAsNewWorkSpaceItem();
        }

        /// <summary>
        /// Raises ArrangeWindows with Reset; the two methods below do the same with Horizontal and
        /// Vertical.
        /// </summary>
        private void ResetWindows()
        {
            ArrangeWindows(this, Views.WindowStyle.Reset);
        }

        private void ArrangeWindowsHorizontally()
        {
            ArrangeWindows(this, Views.WindowStyle.Horizontal);
        }

        private void ArrangeWindowsVertically()
        {
            ArrangeWindows(this, Views.WindowStyle.Vertical);
        }

        /// <summary>
        /// Command-shaped wrapper that ignores its parameter and opens settings through the
        /// aggregator.
        /// </summary>
        private void ExecuteOpenSettings(object parameter)
        {
            OpenSettingsWindow();
        }

        #endregion
    }
}
