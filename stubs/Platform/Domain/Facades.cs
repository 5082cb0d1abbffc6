// Stand-in for the platform back end: the facade and service interfaces the program talks to.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain.FileSerialization;

namespace Brimerel.MIP.Platform.Domain
{
    public interface ILog
    {
        void Write(LogLevel level, string message, Exception ex);
    }

    public interface IAuthorization
    {
        bool HasRightsForAny(params Activity[] activities);
    }

    public interface ILoginFacade
    {
        event EventHandler<ExceptionCaughtEventArgs> ExceptionCaught;
        Task<User> GetUser(UserLoginInfo loginInfo);
        Task UpdateUserSecurityKeys(User user);
    }

    public interface ISettingsFacade
    {
        event EventHandler UpdateApplicationSettingsEvent;
        event EventHandler<GenericEvent<Instrument>> SetCurrentUserDefaultInstrumentEvent;
        event EventHandler<GenericEvent<Instrument>> GetCurrentUserDefaultInstrumentEvent;
        Task<UserSettings> GetUserSettings();
        Task<bool> UpdateUserSettings(UserSettings settings);
        Task<ApplicationSettings> GetApplicationSettings();
        Task<IEnumerable<InstrumentType>> GetInstrumentTypes();
        Task<Instrument> GetCurrentUserDefaultInstrument();
    }

    public interface IInstrumentFacade
    {
        event EventHandler<ExceptionCaughtEventArgs> ExceptionCaught;
        event EventHandler<CommunicationMessageEventArgs> InstrumentError;
        event EventHandler<FirmwareUpdateRequiredEventArgs> FirmwareUpdateRequiredEvent;
        Task<IEnumerable<Instrument>> GetKnownInstruments();
    }

    public interface ISessionBrowserFacade
    {
        event EventHandler<GenericEvent<IEnumerable<RecentSessionPersistClass>>> GetRecentSessionsEvent;

        /// <summary>
        /// Loads the recent sessions and raises GetRecentSessionsEvent with them.
        /// </summary>
        void LoadRecentSessions();
    }

    public interface IFacadeFactory
    {
        ISettingsFacade GetSettingsFacade(string name);
        IInstrumentFacade GetInstrumentFacade();
        ISessionBrowserFacade GetSessionBrowserFacade();
        ILoginFacade GetLoginFacade();
    }
}
