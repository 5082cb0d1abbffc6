/*
 * Routes module requests published on the event aggregator to the main window. It records each
 * loaded module by id, and on activate, close and rename requests it looks up the module's open
 * configuration to choose a tab, the backstage, the dialog content slot or a modal window. Views
 * are built later through a factory delegate, with a loading placeholder shown first for tabs,
 * backstage content and modal windows. Modal windows are kept in a list so they can be closed by
 * id or when a session opens. SetMainViewModel must run before any activate, close or rename
 * request arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Resources;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using System.ComponentModel;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class ModuleManager
    {
        #region private variables
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Stays null until SetMainViewModel is called, and the tab, backstage, rename and
        /// dialog-content paths all dereference it.
        /// </summary>
        private MainViewModel _mainViewModel;
        /// <summary>
        /// Filled only by ModuleLoaded events and keyed by module id; Dictionary.Add throws if a
        /// second module arrives with an id already present.
        /// </summary>
        private Dictionary<Guid, ModuleLoadInfo> _modules = new Dictionary<Guid, ModuleLoadInfo>();
        /// <summary>
        /// Copied once from the injected configuration. Lookups use First, so a module id with no
        /// entry throws InvalidOperationException, and if an id appears twice only its first entry
        /// counts.
        /// </summary>
        private List<ModuleOpenConfiguration> _moduleConfigs = new List<ModuleOpenConfiguration>();
        /// <summary>
        /// Modal windows opened by OpenBlockingDialog, each tagged with its view id as a Guid;
        /// entries leave the list through Win_Closed or CloseBlockingDialog.
        /// </summary>
        private List<Window> _dialogs = new List<Window>();
        #endregion private variables
        #region events
        /// <summary>
        /// Raised with a progress text before each module's preload and once more after the last
        /// one.
        /// </summary>
        public event EventHandler<string> PreLoadingEvent;
        #endregion events
        #region properties
        public IEnumerable<ModuleLoadInfo> Modules
        {
            get { return _modules.Values; }
        }
        #endregion properties
        #region public functions
        [ImportingConstructor]
        public ModuleManager(IEventAggregator eventAggregator, IModuleConfig moduleConfig)
        {
            _eventAggregator = eventAggregator;
            _moduleConfigs.AddRange(moduleConfig.Config);
            // Subscribed without a thread option, so modules are added on the publishing thread,
            // unlike the view handlers below, which are marshalled to the UI thread.
            _eventAggregator.GetEvent<ModuleLoaded>().Subscribe((module) =>
            {
                _modules.Add(module.Id, module);
            });

            // Runs on the UI thread because the open paths create WPF controls and change the main
            // view model.
            _eventAggregator.GetEvent<ActivateModule>().Subscribe((openParams) =>
            {
                var moduleLoadInfo = _modules[openParams.ModuleId];
                if (moduleLoadInfo == null)
                {
                    throw new Exception(string.Format("Module {0} not loaded correctly", openParams.ModuleId));
                }

                OpenModuleView(moduleLoadInfo, openParams);

            }, ThreadOption.UIThread);

            _eventAggregator.GetEvent<CloseModule>().Subscribe((closeParams) =>
            {
                var moduleLoadInfo = _modules[closeParams.ModuleId];
                if (moduleLoadInfo == null)
                {
                    throw new Exception(string.Format("Module {0} not loaded correctly", closeParams.ModuleId));
                }

                CloseModuleView(moduleLoadInfo, closeParams);

            }, ThreadOption.UIThread);

            // Only tab-located modules can be renamed; a rename request for any other location is
            // ignored.
            _eventAggregator.GetEvent<RenameView>().Subscribe((renameParams) =>
            {
                var moduleConfig = _moduleConfigs.First(c => c.ModuleId == renameParams.ModuleId);
                if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.Tab)
                {
                    _mainViewModel.RenameTab(renameParams.ViewId, renameParams.Description, renameParams.Info, renameParams.ImageSrc);
                }
            }, ThreadOption.UIThread);

            #region sessionview
            // opening a new session disables the backstage and closes open monitor dialogs
            _eventAggregator.GetEvent<OpenSessionView>().Subscribe((o) =>
            {
                // No thread option is given here, so the session handling runs on the publishing
                // thread.
                HandleOpenSession();
            });
            #endregion sessionview
        }

        /// <summary>
        /// sets the main view model
        /// </summary>
        /// <param name="mainViewModel"></param>
        public void SetMainViewModel(MainViewModel mainViewModel)
        {
            _mainViewModel = mainViewModel;
        }

        /// <summary>
        /// does the preload of all loaded and intiailized modules
        /// </summary>
        public void DoPreload()
        {
            // Each progress message is sent before that module's own preload, so a listener can
            // show which module is working. The done message follows and is still sent when no
            // module is loaded.
            foreach (var module in _modules.Values)
            {
                SendPreloadingEvent(string.Format(App_WpfUI.ModuleManagerPreloadingModule, module.Description));
                module.DoPreload();
            }

            SendPreloadingEvent(App_WpfUI.ModuleManagerPerloadingDone);
        }

        /// <summary>
        /// checks the can close for all modules
        /// </summary>
        /// <returns></returns>
        public bool CanClose()
        {
            // Stops at the first module that refuses, so later modules are not asked; with no
            // modules loaded the result is true.
            foreach (var module in _modules.Values)
            {
                if (!module.CanClose())
                {
                    return false;
                }
            }

            return true;
        }
        #endregion public functions

        #region private functions
        private void OpenModuleView(ModuleLoadInfo module, ModuleActionParameters actionParams)
        {
            // The configuration decides placement. The view factory is created here, but the
            // chosen open path decides when it is invoked.
            var moduleConfig = _moduleConfigs.First(c => c.ModuleId == module.Id);
            var openViewAction = GetOpenViewAction(module, actionParams.Parameters);
            if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.Tab)
            {
                // A multiple-instance module always gets a new tab. A single-instance module whose
                // view id already has a tab only has that tab activated. A missing image in the
                // request falls back to the module's own image.
                if (moduleConfig.AllowMultiple)
                {
                    OpenTab(actionParams.ViewId,
                        actionParams.Description,
                        actionParams.Info,
                        actionParams.ImageSrc ?? module.ImageSource,
                        openViewAction);
                }
                else
                {
                    if (!_mainViewModel.HasTab(actionParams.ViewId))
                    {
                        OpenTab(actionParams.ViewId,
                            actionParams.Description,
                            actionParams.Info,
                            actionParams.ImageSrc ?? module.ImageSource,
                            openViewAction);
                    }
                    else
                    {
                        _mainViewModel.SetAsActive(actionParams.ViewId);
                    }
                }
            }
            else if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.Backstage)
            {
                if (moduleConfig.AllowMultiple)
                {
                    // Backstage content is addressed by view name rather than view id. The name is
                    // the configured ViewName when set; otherwise it is the ViewLocations entry
                    // keyed by the first action parameter.
                    OpenBackstageContent(actionParams.ViewId, moduleConfig.GetViewName(actionParams.Parameters), openViewAction);
                }
                else
                {
                    if (!_mainViewModel.HasInBackstage(actionParams.ViewId))
                    {
                        OpenBackstageContent(actionParams.ViewId, moduleConfig.GetViewName(actionParams.Parameters), openViewAction);
                    }
                    else
                    {
                        // An already registered backstage view is not rebuilt; the application
                        // menu is opened on that view name instead.
                        _mainViewModel.OpenApplicationMenu(moduleConfig.GetViewName(actionParams.Parameters));
                    }
                }
            }
            else if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.Dialog)
            {
                // Dialog-location views replace whatever DialogContent holds, because there is
                // only one DialogContent slot.
                OpenDialog(actionParams, openViewAction);
            }
            else if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.BlockingDialog)
            {
                // This call does not return until the modal window is closed, because
                // OpenBlockingDialog ends with ShowDialog.
                OpenBlockingDialog(actionParams.ViewId, actionParams.Description, openViewAction);
            }
            else
            {
                throw new Exception("Open location not implemented");
            }
        }

        private void CloseModuleView(ModuleLoadInfo module, ModuleActionParameters actionParams)
        {
            var moduleConfig = _moduleConfigs.First(c => c.ModuleId == module.Id);
            if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.Tab)
            {
                CloseTab(module, actionParams.ViewId, actionParams.Parameters);
            }
            else if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.Backstage)
            {
                // Among backstage modules only this one can be closed. Its view is treated as a
                // setting dialog through DialogContent, and closing any other backstage module
                // throws.
                if (moduleConfig.ModuleId == Guid.Parse("5c33f80e-b3cc-4742-b7df-1b5b659abcc7"))
                {
                    CloseDialog(module, actionParams.ViewId, actionParams.Parameters, true);
                }
                else
                {
                    throw new Exception("Not possible to close");
                }
            }
            else if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.Dialog)
            {
                CloseDialog(module, actionParams.ViewId, actionParams.Parameters);
            }
            else if (moduleConfig.Location == ModuleOpenConfiguration.OpenLocation.BlockingDialog)
            {
                CloseBlockingDialog(module, actionParams.ViewId, actionParams.Parameters);
            }
            else
            {
                throw new Exception("Open location not implemented");
            }
        }

        private void OpenTab(Guid viewId, string viewTitle, string viewInfo, string imageSource, Func<UserControl> getView)
        {
            // The tab is created with a loading control and activated at once, so it appears
            // before the view is built. The callback then puts the real view into the tab with the
            // same view id.
            var loadingScreen = new LoadingControl(new LoadingViewModel());
            _mainViewModel.CreateTab(viewId, viewTitle, viewInfo, imageSource, loadingScreen);
            _mainViewModel.SetAsActive(viewId);

            DispatcherHelper.ExecuteInBackground(() =>
            {
                var view = getView();
                _mainViewModel.SetContentToTab(viewId, view);
            });
        }

        private void CloseTab(ModuleLoadInfo module, Guid tabId, object closeParams)
        {
            module.CloseView(closeParams);
            _mainViewModel.RemoveTab(tabId);
        }

        /// <summary>
        /// getView is invoked right away on the calling thread, with no loading placeholder. The
        /// size and style values are passed through from the request unchanged.
        /// </summary>
        private void OpenDialog(ModuleActionParameters parameters, Func<UserControl> getView)
        {
            // displayed dialog view settings
            _mainViewModel.DialogContent = new Common.UserControls.ChildWindow.ChildWindowContent()
            {
                ViewId = parameters.ViewId,
                WindowContent = getView(),
                WindowTitle = parameters.Description,
                WindowHeight = parameters.Height,
                WindowWidth = parameters.Width,
                WindowMinHeight = parameters.MinHeight,
                WindowMinWidth = parameters.MinWidth,
                WindowStyle = parameters.WindowStyle,
                UseStyle = parameters.UseStyle
            };
        }

        private void CloseDialog(ModuleLoadInfo module, Guid tabId, object closeParams, bool isSettingDialog = false)
        {
            // Setting dialogs skip the id check and never reach the module's CloseView. Only the
            // shown content's view model is closed, and DialogContent is cleared.
            if (isSettingDialog)
            {
                var dialogContent = _mainViewModel.DialogContent;
                // close for working copy, and set null to close for real as well
                if (dialogContent != null && dialogContent.WindowContent != null)
                {
                    if (dialogContent.WindowContent.DataContext is ViewModelBase)
                    {
                        (dialogContent.WindowContent.DataContext as ViewModelBase).Close();
                    }
                }

                _mainViewModel.DialogContent = null;
                return;
            }

            // when closed via '_is dialog open?' check, and not via own probe show functions
            if (_mainViewModel.DialogContent != null)
            {
                // if currently open dialog is the right dialog (type check), all ok, and fine (may change with messabe boxes)
                if (module.Id == _mainViewModel.DialogContent.ViewId)
                {
                    var dialogContent = _mainViewModel.DialogContent;
                    // close for working copy, and set null to close for real as well
                    if (dialogContent.WindowContent != null)
                    {
                        if (dialogContent.WindowContent.DataContext is ViewModelBase)
                        {
                            (dialogContent.WindowContent.DataContext as ViewModelBase).Close();
                        }
                    }

                    _mainViewModel.DialogContent = null;
                    return;
                }
            }

            // Reached when no dialog content is shown or the shown content has another id; closing
            // is then left to the module itself.
            module.CloseView(closeParams);
        }

        private void OpenBlockingDialog(Guid viewId, string viewTitle, Func<UserControl> getView)
        {
            // The window starts with a loading control and is tagged with the view id, which
            // CloseBlockingDialog and HandleOpenSession use to find it.
            var win = new NotificationDialogWindow(new LoadingControl(new LoadingViewModel())) { Tag = viewId, Title = viewTitle, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            // The Closed handler and the list entry are set up before ShowDialog, since ShowDialog
            // does not return until the window is closed.
            win.Closed += Win_Closed;
            _dialogs.Add(win);

            DispatcherHelper.ExecuteInBackground(() =>
            {
                var view = getView();
                win.SetContent(view);
            });

            win.ShowDialog();
        }

        private void CloseBlockingDialog(ModuleLoadInfo module, Guid tabId, object closeParams)
        {
            // Closing when no modal window is open does nothing. If other windows are open but
            // none has this id, an exception is thrown.
            if (!_dialogs.Any())
            {
                return;
            }

            if (!_dialogs.Any(d => (Guid)d.Tag == tabId))
            {
                throw new Exception("Dialog not found");
            }

            // ToList copies the matches so that removing from _dialogs inside the loop does not
            // break the enumeration; every window with this id is closed.
            foreach (var diag in _dialogs.Where(diag => (Guid)diag.Tag == tabId).ToList())
            {
                _dialogs.Remove(diag);

                // Unhooking Win_Closed first keeps that handler from closing the window's view
                // model; the module's CloseView below does the clean-up instead.
                diag.Closed -= Win_Closed;
                diag.Close();
            }

            module.CloseView(closeParams);
        }

        private void OpenBackstageContent(Guid viewId, string viewName, Func<UserControl> getView)
        {
            // Registering the view id lets HasInBackstage find it on the next single-instance
            // open.
            _mainViewModel.AddBackstageId(viewId);
            // Content is published twice under the same view name, first a loading control and
            // then the built view, so the subscriber can replace the placeholder.
            _eventAggregator.GetEvent<SetContent>().Publish(new Tuple<string, UserControl>(viewName, new LoadingControl(new ViewModelBase(Guid.Empty))));
            DispatcherHelper.ExecuteInBackground(() =>
            {
                var view = getView();
                _eventAggregator.GetEvent<SetContent>().Publish(new Tuple<string, UserControl>(viewName, view));
            });
        }

        private Func<UserControl> GetOpenViewAction(ModuleLoadInfo module, object openParameters)
        {
            Func<UserControl> ret = null;
            // A null parameter object selects the parameterless GetView overload; either way the
            // view is built only when the returned delegate is invoked.
            if (openParameters != null)
            {
                ret = () => { return module.GetView(openParameters); };
            }
            else
            {
                ret = () => { return module.GetView(); };
            }

            return ret;
        }

        /// <summary>
        /// Closes the window's view model when the user closes a blocking dialog directly, and
        /// lets go of the closed window.
        /// </summary>
        private void Win_Closed(object sender, EventArgs e)
        {
            var window = sender as Window;
            // The handler unhooks itself and drops the window from the list, so
            // CloseBlockingDialog no longer finds or closes it.
            window.Closed -= Win_Closed;
            _dialogs.Remove(window);
            // Only one Close is called. A ViewModelBase data context is checked first, and
            // DependencyObjectViewModelBase only otherwise; any other data context is left alone.
            if (window.DataContext is ViewModelBase)
            {
                (window.DataContext as ViewModelBase).Close();
                return;
            }

            if (window.DataContext is DependencyObjectViewModelBase)
            {
                (window.DataContext as DependencyObjectViewModelBase).Close();
                return;
            }
        }

        private void SendPreloadingEvent(string message)
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot leave it null.
            var handler = PreLoadingEvent;
            if (handler != null)
            {
                handler(this, message);
            }
        }

        /// <summary>
        /// disables the backstage and closes the monitor dialogs that are open when a new session is opened
        /// </summary>
        private void HandleOpenSession()
        {
            // Disable Backstage
            _eventAggregator.GetEvent<ApplicationMenuVisibility>().Publish(false);
            // Only these two module ids are checked, and each must have a configuration entry or
            // First throws. Modules configured for a tab or the backstage are left open.
            var modIdsToTestAndRemove = new List<Guid>() { Guid.Parse("0df77565-8cc7-49c2-a1ed-3cb2de12b20a"), Guid.Parse("0607D82F-8952-42BC-968E-CB5EAF7721AB") };
            foreach (var modId in modIdsToTestAndRemove)
            {
                var modLoc = _moduleConfigs.First(c => c.ModuleId == modId);
                if (modLoc.Location == ModuleOpenConfiguration.OpenLocation.Dialog ||
                    modLoc.Location == ModuleOpenConfiguration.OpenLocation.BlockingDialog)
                {
                    // close dialogs open
                    if (_dialogs.Any(d => (Guid)d.Tag == modId))
                    {
                        // Only the first matching window is closed; its closed handler takes it
                        // out of the dialog list.
                        _dialogs.First(d => (Guid)d.Tag == modId).Close();
                    }
                    else if (_mainViewModel.DialogContent != null && _mainViewModel.DialogContent.ViewId == modId)
                    {
                        // A dialog-location view is shown as the dialog content, not as a window.
                        CloseDialog(_modules[modId], modId, null);
                    }
                }
            }
        }
        #endregion private functions
    }
}
