// Stand-in for the platform back end: the domain types its facades hand to the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;
using Brimerel.MIP.Platform.Container;

namespace Brimerel.MIP.Platform.Domain
{
    public enum ApplicationVersion
    {
        Research,
        Drug,
        Viewer
    }

    public enum Activity
    {
        Saving
    }

    public enum CheckStatus
    {
        Passed,
        Failed
    }

    public enum CommunicationMessageType
    {
        HandshakeFailed,
        LostConnectionOrLeftOver,
        AcquisitionAndTransferDataFailed
    }

    public class User
    {
        public string DisplayName { get; set; }
        public string DomainName { get; set; }
        public string Sid { get; set; }
        public List<Activity> Rights { get; set; }
        public string SecurityKey { get; set; }
    }

    public class UserLoginInfo
    {
        public string UserSid { get; set; }
        public string UserDomainName { get; set; }
    }

    public class PlatformIdentity : IIdentity
    {
        public PlatformIdentity(User user)
        {
            User = user;
        }

        public User User { get; private set; }
        public string Name { get { return User.DomainName; } }
        public string AuthenticationType { get { return "Platform"; } }
        public bool IsAuthenticated { get { return true; } }
    }

    public class UserSettings
    {
        public string WindowState { get; set; }
        public string WindowTheme { get; set; }
        public string UserLanguage { get; set; }
        public double WindowWidth { get; set; }
        public double WindowHeight { get; set; }
        public double WindowTop { get; set; }
        public double WindowLeft { get; set; }
    }

    public class ApplicationSettings
    {
        public int AutoLockTimeInSeconds { get; set; }
        public ApplicationVersion ApplicationVersion { get; set; }
    }

    public class BackEndInformation
    {
        public BackEndInformation(ApplicationVersion applicationVersion, IEnumerable<KeyValuePair<string, string>> versionInfos)
        {
            ApplicationVersion = applicationVersion;
            VersionInfos = versionInfos;
        }

        public ApplicationVersion ApplicationVersion { get; private set; }

        /// <summary>
        /// "Platform" plus one entry per product, in the order of the data file.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> VersionInfos { get; private set; }
    }

    public class InstrumentType
    {
        public Guid Id { get; set; }
        public int ProductId { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
    }

    public class Instrument
    {
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public InstrumentType InstrumentType { get; set; }
        public string CommProtocol { get; set; }
    }

    public class Session
    {
    }

    public class StartupCheckItem
    {
        public CheckStatus Status { get; set; }
        public string Description { get; set; }
    }

    public class ExceptionCaughtEventArgs : EventArgs
    {
        public ExceptionCaughtEventArgs(AggregateException exception)
        {
            Exception = exception;
        }

        public AggregateException Exception { get; private set; }
    }

    public class CommunicationMessageEventArgs : EventArgs
    {
        public CommunicationMessageType Type { get; set; }
        public IEnumerable<StartupCheckItem> StartupChecks { get; set; }
        public string SerialNumber { get; set; }
        public bool IsPopup { get; set; }
        public int InstrumentErrorCode { get; set; }
        public string Message { get; set; }
    }

    public class FirmwareUpdateRequiredEventArgs : EventArgs
    {
        public string SerialNumber { get; set; }
        public string CurrentFwVersion { get; set; }
        public string MinimumRequiredFwVersion { get; set; }
    }

    public class GenericEvent<T> : EventArgs
    {
        public GenericEvent(T result)
        {
            Result = result;
        }

        public T Result { get; private set; }
    }

    public static class InstrumentIdentification
    {
        /// <summary>
        /// The product id string of a session: "357_Name" for an identifier, "357" without one.
        /// </summary>
        public static string GetProduct(int productId, string identifier)
        {
            var id = productId.ToString(CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(identifier) ? id : id + "_" + identifier;
        }
    }

    /// <summary>
    /// Names come from the back end's data file, the version from the running program.
    /// </summary>
    public static class PlatformVariables
    {
        public static string ApplicationNameLongWithoutVersion
        {
            get { return BackEnd.Data.ApplicationName; }
        }

        public static string ApplicationNameMediumLong
        {
            get { return BackEnd.Data.ApplicationShortName; }
        }

        public static string ApplicationVersionLong
        {
            get { return (Assembly.GetEntryAssembly() ?? typeof(PlatformVariables).Assembly).GetName().Version.ToString(); }
        }
    }
}
