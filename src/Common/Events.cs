using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// A module has loaded and registers itself.
    /// </summary>
    public class ModuleLoaded : CompositePresentationEvent<ModuleLoadInfo> { }

    /// <summary>
    /// Opens a module view where the module configuration says.
    /// </summary>
    public class ActivateModule : CompositePresentationEvent<ModuleActionParameters> { }

    public class CloseModule : CompositePresentationEvent<ModuleActionParameters> { }

    public class RenameView : CompositePresentationEvent<ModuleActionParameters> { }

    public class OpenSessionView : CompositePresentationEvent<OpenSessionViewPayload> { }

    /// <summary>
    /// A control for the backstage page named by Item1.
    /// </summary>
    public class SetContent : CompositePresentationEvent<Tuple<string, UserControl>> { }

    public class ApplicationMenuVisibility : CompositePresentationEvent<bool> { }

    public class SendMessage : CompositePresentationEvent<SendMessagePayload> { }

    /// <summary>
    /// The startup checks of one instrument: serial number and checks.
    /// </summary>
    public class StartupCheckMessage : CompositePresentationEvent<Tuple<string, IList<StartupCheckItem>>> { }

    public class OpenSettings : CompositePresentationEvent<SettingsViewType> { }

    public class OpenInstruments : CompositePresentationEvent<object> { }

    /// <summary>
    /// Product and communication protocol of the session to create.
    /// </summary>
    public class CreateNewSession : CompositePresentationEvent<Tuple<string, string>> { }

    public class UserLoggedIn : CompositePresentationEvent<User> { }

    /// <summary>
    /// The module categories that replace the extra ribbon categories.
    /// </summary>
    public class SetToRibbon : CompositePresentationEvent<IList<CategoryModel>> { }

    public class StatusBarMessage : CompositePresentationEvent<string> { }

    public class ApplicationClosing : CompositePresentationEvent<object> { }

    public class TitleChangeRequest : CompositePresentationEvent<string> { }

    public class OpenSessionBrowser : CompositePresentationEvent<Tuple<SessionBrowserViewType, object>> { }

    public class OpenSettingsWindow : CompositePresentationEvent<object> { }

    public class ThemeChanged : CompositePresentationEvent<string> { }

    /// <summary>
    /// Whether the user settings were saved.
    /// </summary>
    public class UserSettingsUpdated : CompositePresentationEvent<bool> { }
}
