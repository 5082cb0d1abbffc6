// Stand-in for the platform back end: the facade factory and the facades over its data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Domain.FileSerialization;

namespace Brimerel.MIP.Platform.Container
{
    /// <summary>
    /// Hands out one facade of each kind, so every caller shares their state and events. The
    /// stand-in does no background work: its tasks are complete on return and its events are
    /// raised on the calling thread, so the scheduler is not needed.
    /// </summary>
    public class FacadeFactory : IFacadeFactory
    {
        private readonly SettingsFacade _settingsFacade = new SettingsFacade();
        private readonly InstrumentFacade _instrumentFacade = new InstrumentFacade();
        private readonly SessionBrowserFacade _sessionBrowserFacade = new SessionBrowserFacade();
        private readonly LoginFacade _loginFacade = new LoginFacade();

        public FacadeFactory(TaskScheduler scheduler)
        {
        }

        public ISettingsFacade GetSettingsFacade(string name)
        {
            return _settingsFacade;
        }

        public IInstrumentFacade GetInstrumentFacade()
        {
            return _instrumentFacade;
        }

        public ISessionBrowserFacade GetSessionBrowserFacade()
        {
            return _sessionBrowserFacade;
        }

        public ILoginFacade GetLoginFacade()
        {
            return _loginFacade;
        }
    }

    public class LoginFacade : ILoginFacade
    {
        public event EventHandler<ExceptionCaughtEventArgs> ExceptionCaught;

        /// <summary>
        /// Returns a copy of the known user with that domain name (any case) or SID, or null. A
        /// found user becomes the principal of the calling thread.
        /// </summary>
        public Task<User> GetUser(UserLoginInfo loginInfo)
        {
            var stored = Find(loginInfo.UserDomainName, loginInfo.UserSid);
            if (stored == null)
            {
                return Task.FromResult<User>(null);
            }

            var user = new User
            {
                DisplayName = stored.DisplayName,
                DomainName = stored.DomainName,
                Sid = stored.Sid,
                Rights = stored.Rights.ToList(),
                SecurityKey = stored.SecurityKey
            };
            var principal = new GenericPrincipal(new PlatformIdentity(user), user.Rights.Select(r => r.ToString()).ToArray());
            Thread.CurrentPrincipal = principal;
            // A principal set inside an async call does not flow back to its caller, so the login
            // also becomes the default principal of the program's threads, where none is set yet.
            try
            {
                AppDomain.CurrentDomain.SetThreadPrincipal(principal);
            }
            catch (PolicyException)
            {
            }

            return Task.FromResult(user);
        }

        /// <summary>
        /// Gives the stored user a new security key.
        /// </summary>
        public Task UpdateUserSecurityKeys(User user)
        {
            Find(user.DomainName, user.Sid).SecurityKey = Guid.NewGuid().ToString();
            return Task.FromResult(0);
        }

        private static User Find(string domainName, string sid)
        {
            return BackEnd.Data.Users.FirstOrDefault(u =>
                (!string.IsNullOrEmpty(u.DomainName) && string.Equals(u.DomainName, domainName, StringComparison.OrdinalIgnoreCase)) ||
                (!string.IsNullOrEmpty(u.Sid) && string.Equals(u.Sid, sid, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class SettingsFacade : ISettingsFacade
    {
        private UserSettings _userSettings;

        public event EventHandler UpdateApplicationSettingsEvent;
        public event EventHandler<GenericEvent<Instrument>> SetCurrentUserDefaultInstrumentEvent;
        public event EventHandler<GenericEvent<Instrument>> GetCurrentUserDefaultInstrumentEvent;

        /// <summary>
        /// The user's settings file under the local application data, in a folder named after the
        /// program.
        /// </summary>
        private static string UserSettingsFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    PlatformVariables.ApplicationNameMediumLong, "UserSettings.xml");
            }
        }

        public Task<UserSettings> GetUserSettings()
        {
            if (_userSettings == null)
            {
                _userSettings = new UserSettings();
                if (File.Exists(UserSettingsFile))
                {
                    using (var stream = File.OpenRead(UserSettingsFile))
                    {
                        _userSettings = (UserSettings)new XmlSerializer(typeof(UserSettings)).Deserialize(stream);
                    }
                }
            }
            return Task.FromResult(_userSettings);
        }

        /// <summary>
        /// Keeps the settings and writes them to the user's settings file; false if writing failed.
        /// </summary>
        public Task<bool> UpdateUserSettings(UserSettings settings)
        {
            _userSettings = settings;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(UserSettingsFile));
                using (var stream = File.Create(UserSettingsFile))
                {
                    new XmlSerializer(typeof(UserSettings)).Serialize(stream, settings);
                }
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                BackEnd.Log.Write(LogLevel.Error, "User settings could not be saved.", ex);
                return Task.FromResult(false);
            }
        }

        public Task<ApplicationSettings> GetApplicationSettings()
        {
            return Task.FromResult(BackEnd.Data.ApplicationSettings);
        }

        public void UpdateApplicationSettings(ApplicationSettings settings)
        {
            BackEnd.Data.ApplicationSettings = settings;
            var handler = UpdateApplicationSettingsEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public Task<IEnumerable<InstrumentType>> GetInstrumentTypes()
        {
            return Task.FromResult<IEnumerable<InstrumentType>>(BackEnd.Data.InstrumentTypes);
        }

        public Task<Instrument> GetCurrentUserDefaultInstrument()
        {
            return Task.FromResult(BackEnd.Data.DefaultInstrument);
        }
    }

    /// <summary>
    /// The stand-in is also the device side: it calls the Report methods to raise the events.
    /// </summary>
    public class InstrumentFacade : IInstrumentFacade
    {
        public event EventHandler<ExceptionCaughtEventArgs> ExceptionCaught;
        public event EventHandler<CommunicationMessageEventArgs> InstrumentError;
        public event EventHandler<FirmwareUpdateRequiredEventArgs> FirmwareUpdateRequiredEvent;

        public Task<IEnumerable<Instrument>> GetKnownInstruments()
        {
            return Task.FromResult<IEnumerable<Instrument>>(BackEnd.Data.Instruments);
        }

        public void ReportException(AggregateException exception)
        {
            var handler = ExceptionCaught;
            if (handler != null)
            {
                handler(this, new ExceptionCaughtEventArgs(exception));
            }
        }

        public void ReportInstrumentError(CommunicationMessageEventArgs message)
        {
            var handler = InstrumentError;
            if (handler != null)
            {
                handler(this, message);
            }
        }

        public void ReportFirmwareUpdateRequired(FirmwareUpdateRequiredEventArgs request)
        {
            var handler = FirmwareUpdateRequiredEvent;
            if (handler != null)
            {
                handler(this, request);
            }
        }
    }

    public class SessionBrowserFacade : ISessionBrowserFacade
    {
        public event EventHandler<GenericEvent<IEnumerable<RecentSessionPersistClass>>> GetRecentSessionsEvent;

        /// <summary>
        /// Raises GetRecentSessionsEvent with the recent-session list of the data file.
        /// </summary>
        public void LoadRecentSessions()
        {
            var handler = GetRecentSessionsEvent;
            if (handler != null)
            {
                handler(this, new GenericEvent<IEnumerable<RecentSessionPersistClass>>(BackEnd.Data.RecentSessions));
            }
        }
    }
}
