using System.Windows.Input;
using DevExpress.Xpf.Ribbon;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    public partial class MainViewModel
    {
        #region ribbon

        /// <summary>
        /// Builds the default ribbon: one category holding the selected Home page. Categories
        /// added later by modules come after it and are replaced by UpdateRibbonCategories.
        /// </summary>
        private void CreateRibbonViewModel()
        {
            // Each button starts a new session for one instrument through its own Create method
            // and ignores the command parameter. The order of this list is the order in which the
            // group holds the buttons.
            var newGroup = new PageGroupModel
            {
                Caption = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.RibbonPageGroupActionsCaption,
                Buttons =
                {
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewHint, new RelayCommand(_ => CreateNewDefaultSession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewFCContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewFCHint, new RelayCommand(_ => CreateNewMultiskanFcSession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewGOContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewGOHint, new RelayCommand(_ => CreateNewMultiskanGoSession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewSkyContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewSkyHint, new RelayCommand(_ => CreateNewMultiskanSkySession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewAccuContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewAccuHint, new RelayCommand(_ => CreateNewAccuSkanSkySession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewVSFContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewVSFHint, new RelayCommand(_ => CreateNewVarioskanSession())),
                    // This helper has no key of its own; the Alpha key is the instrument key left
                    // over once every other helper has its own.
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewAlphaContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewAlphaHint, new RelayCommand(_ => CreateNewVarioskanLuxSession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewFluoroskanContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewFluoroskanHint, new RelayCommand(_ => CreateNewFluoroskanSession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewFluoroskanFLContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewFluoroskanFLHint, new RelayCommand(_ => CreateNewFluoroskanFlSession())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewLuminoskanContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemNewLuminoskanHint, new RelayCommand(_ => CreateNewLuminoskanSession()))
                }
            };

            // Open and cloud library reuse the view model's shared command properties. The three
            // save buttons instead get new RelayCommands whose can-execute checks are CanSave,
            // CanSaveAs and CanSaveAsNew. These are separate command objects from the backstage's
            // SaveCurrentWorkspaceCommand and its siblings.
            var fileGroup = new PageGroupModel
            {
                Caption = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.RibbonPageGroupBasicCaption,
                Buttons =
                {
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemOpenContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemOpenHint, OpenSessionBrowserCommand),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemCloudLibraryContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemCloudLibraryHint, OpenCloudLibraryBrowserCommand),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSaveContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSaveHint, new RelayCommand(_ => SaveWorkspaceItem(), CanSave)),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSaveAsContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSaveAsHint, new RelayCommand(_ => SaveWorkspaceAsItem(), CanSaveAs)),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSaveAsNewContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSaveAsNewHint, new RelayCommand(_ => SaveWorkspaceAsNewItem(), CanSaveAsNew))
                }
            };

            // Commands for laying out the open sessions: back to tabs, or tiled horizontally or
            // vertically. Each one calls a MainViewModel method and discards the command
            // parameter.
            var layoutGroup = new PageGroupModel
            {
                Caption = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.RibbonPageGroupSessionCaption,
                Buttons =
                {
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemResetSessionsToTabsContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemResetSessionsToTabsHint, new RelayCommand(_ => ResetWindows())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemHorizontalSessionsContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemHorizontalSessionsHint, new RelayCommand(_ => ArrangeWindowsHorizontally())),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemVerticalSessionsContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemVerticalSessionsHint, new RelayCommand(_ => ArrangeWindowsVertically()))
                }
            };

            // Settings passes the method group ExecuteOpenSettings, so that method receives the
            // command parameter, unlike the lambdas above that drop it. Help reuses the shared
            // OpenHelpCommand.
            var systemGroup = new PageGroupModel
            {
                Caption = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.RibbonPageGroupSystemCaption,
                Buttons =
                {
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSettingsContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemSettingsHint, new RelayCommand(ExecuteOpenSettings)),
                    CreateButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemHelpContent, Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BarButtonItemHelpHint, OpenHelpCommand)
                }
            };

            // Home is the only page marked IsSelected here, which makes it the page shown when the
            // ribbon first appears. Its groups keep the order given: new, file, layout, system.
            var homePage = new PageModel
            {
                Caption = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.RibbonPageHomeCaption,
                IsSelected = true,
                Groups = { newGroup, fileGroup, layoutGroup, systemGroup }
            };

            // Home goes into a category of its own appended to Categories. RibbonPagesConverter
            // flattens the categories' pages in collection order, so a category's position decides
            // where its pages appear. Calling this method twice would add a second Home category.
            Categories.Add(new CategoryModel { Pages = { homePage } });
        }

        /// <summary>
        /// Only the text, tooltip hint and command are set, so every other BarButtonModel member
        /// keeps its default. A null command gives a button with nothing to run.
        /// </summary>
        private static BarButtonModel CreateButton(string content, string hint, ICommand command)
        {
            return new BarButtonModel
            {
                Content = content,
                Hint = hint,
                Command = command
            };
        }

        /// <summary>
        /// No rule limits opening a session, so the command is always allowed.
        /// </summary>
        private bool CanOpenSessionBrowser(object parameter)
        {
            return true;
        }

        /// <summary>
        /// No rule limits opening the cloud library, so the command is always allowed.
        /// </summary>
        private bool CanOpenCloudLibraryBrowser(object parameter)
        {
            return true;
        }

        #endregion

        #region backstage

        /// <summary>
        /// The New/Recent and Settings tabs come first, at the tab indexes 0 and 1 that
        /// OpenApplicationMenu selects.
        /// </summary>
        private void CreateBackstageItemsTop()
        {
            // Tab items name a Template, which BackstageTemplateSelector resolves as a
            // DataTemplate resource to build the page. They set no ItemStyle and are not
            // separators or buttons, so BackstageItemStyleSelector returns null for them and they
            // keep the plain tab style.
            BackstageMenuItems.Add(new BackstageItemModel(RibbonStyle.Office2010)
            {
                ItemType = BackstageItemType.Tab,
                Name = "NewAndRecentBackstageTab",
                Content = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemNewContent,
                Template = "NewAndRecentBackstageTemplate"
            });

            // Of the three tabs, only Settings also carries a Command, which calls OpenSettings;
            // the other two only show their template. Any item added before this one or the first
            // tab would move both off indexes 0 and 1.
            BackstageMenuItems.Add(new BackstageItemModel(RibbonStyle.Office2010)
            {
                ItemType = BackstageItemType.Tab,
                Name = "SettingsBackstageTab",
                Content = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemSettingsContent,
                Template = "SettingsBackstageTemplate",
                Command = new RelayCommand(_ => OpenSettings())
            });

            // The instruments tab comes third, after the two indexes that OpenApplicationMenu
            // relies on, so inserting items here does not disturb that selection.
            BackstageMenuItems.Add(new BackstageItemModel(RibbonStyle.Office2010)
            {
                ItemType = BackstageItemType.Tab,
                Name = "InstrumentBackstageTab",
                Content = Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemInstrumentsContent,
                Template = "InstrumentBackstageTemplate"
            });

            // The buttons follow all three tabs. Open shares OpenSessionBrowserCommand with the
            // ribbon's Open button. The three save entries use the SaveCurrentWorkspace command
            // properties rather than the ribbon's own save commands, so their enabled state comes
            // from those properties.
            AddBackstageButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemOpenContent, OpenSessionBrowserCommand);
            AddBackstageButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemSaveContent, SaveCurrentWorkspaceCommand);
            AddBackstageButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemSaveAsContent, SaveAsCurrentWorkspaceCommand);
            AddBackstageButton(Brimerel.MIP.UI.App.WpfUI.Resources.App_WpfUI.BackStageButtonItemSaveAsNewContent, SaveAsNewCurrentWorkspaceCommand);
        }

        /// <summary>
        /// Buttons get no Template, so BackstageTemplateSelector returns null for them. Their
        /// ItemStyle key is looked up with TryFindResource from the item's container; if no Style
        /// has that key, the selector returns null and the container keeps its default style. Items
        /// are appended, so call order decides menu order.
        /// </summary>
        private void AddBackstageButton(string content, ICommand command)
        {
            BackstageMenuItems.Add(new BackstageItemModel(RibbonStyle.Office2010)
            {
                ItemType = BackstageItemType.Button,
                Content = content,
                ItemStyle = "BackStageButtonItemStyle",
                Command = command
            });
        }

        #endregion
    }
}
