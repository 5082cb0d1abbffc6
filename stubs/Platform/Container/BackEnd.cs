// Stand-in for the platform back end: its data (read from BackEnd.xml), log and authorization.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Domain.FileSerialization;

namespace Brimerel.MIP.Platform.Container
{
    /// <summary>
    /// Entry point of the back end. Its data is read from BackEnd.xml beside the program on first
    /// use, or from the file given to Load.
    /// </summary>
    public static class BackEnd
    {
        private static BackEndData _data;
        private static readonly ILog _log = new TraceLog();
        private static readonly IAuthorization _authorization = new Authorization();

        public static BackEndInformation Information
        {
            get { return new BackEndInformation(Data.ApplicationSettings.ApplicationVersion, Data.Versions); }
        }

        public static ILog Log
        {
            get { return _log; }
        }

        public static IAuthorization Authorization
        {
            get { return _authorization; }
        }

        internal static BackEndData Data
        {
            get
            {
                if (_data == null)
                {
                    _data = BackEndData.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackEnd.xml"));
                }
                return _data;
            }
        }

        /// <summary>
        /// Replaces the data with that of the given file.
        /// </summary>
        public static void Load(string dataFile)
        {
            _data = BackEndData.Read(dataFile);
        }
    }

    /// <summary>
    /// The contents of the data file. The facades change it in memory only.
    /// </summary>
    internal class BackEndData
    {
        public string ApplicationName;
        public string ApplicationShortName;
        public ApplicationSettings ApplicationSettings;
        public List<KeyValuePair<string, string>> Versions;
        public List<User> Users;
        public List<InstrumentType> InstrumentTypes;
        public List<Instrument> Instruments;
        public Instrument DefaultInstrument;
        public List<RecentSessionPersistClass> RecentSessions;

        public static BackEndData Read(string path)
        {
            XElement root;
            try
            {
                root = XDocument.Load(path).Root;
            }
            catch (Exception ex)
            {
                throw new NotConnectedException("The back end data file could not be read: " + path, ex);
            }

            var application = root.Element("Application");
            var data = new BackEndData
            {
                ApplicationName = (string)application.Attribute("name"),
                ApplicationShortName = (string)application.Attribute("shortName"),
                ApplicationSettings = new ApplicationSettings
                {
                    AutoLockTimeInSeconds = (int)application.Attribute("autoLockSeconds"),
                    ApplicationVersion = ParseEnum<ApplicationVersion>((string)application.Attribute("edition"))
                },
                Versions = root.Element("Versions").Elements("Version")
                    .Select(v => new KeyValuePair<string, string>((string)v.Attribute("key"), (string)v.Attribute("value"))).ToList(),
                Users = root.Element("Users").Elements("User").Select(u => new User
                {
                    DisplayName = (string)u.Attribute("displayName"),
                    DomainName = (string)u.Attribute("domainName"),
                    Sid = (string)u.Attribute("sid"),
                    SecurityKey = (string)u.Attribute("securityKey"),
                    Rights = ((string)u.Attribute("rights") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(ParseEnum<Activity>).ToList()
                }).ToList(),
                InstrumentTypes = root.Element("InstrumentTypes").Elements("InstrumentType").Select(t => new InstrumentType
                {
                    Id = (Guid)t.Attribute("id"),
                    ProductId = (int)t.Attribute("productId"),
                    Identifier = (string)t.Attribute("identifier"),
                    Name = (string)t.Attribute("name")
                }).ToList(),
                RecentSessions = root.Element("RecentSessions").Elements("RecentSession")
                    .Select(s => new RecentSessionPersistClass { FileName = (string)s.Attribute("fileName") }).ToList()
            };
            data.Instruments = root.Element("Instruments").Elements("Instrument").Select(i => new Instrument
            {
                Name = (string)i.Attribute("name"),
                SerialNumber = (string)i.Attribute("serialNumber"),
                CommProtocol = (string)i.Attribute("commProtocol"),
                InstrumentType = data.InstrumentTypes.First(t => t.Id == (Guid)i.Attribute("type"))
            }).ToList();
            var defaultSerial = (string)root.Element("DefaultInstrument")?.Attribute("serialNumber");
            data.DefaultInstrument = data.Instruments.FirstOrDefault(i => i.SerialNumber == defaultSerial);
            return data;
        }

        private static T ParseEnum<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }
    }

    internal class TraceLog : ILog
    {
        public void Write(LogLevel level, string message, Exception ex)
        {
            Trace.WriteLine(string.Format("{0:s} [{1}] {2} {3}", DateTime.Now, level, message, ex));
        }
    }

    /// <summary>
    /// Answers from the rights of the user logged in on this thread.
    /// </summary>
    internal class Authorization : IAuthorization
    {
        public bool HasRightsForAny(params Activity[] activities)
        {
            var identity = Thread.CurrentPrincipal == null ? null : Thread.CurrentPrincipal.Identity as PlatformIdentity;
            return identity != null && activities.Any(a => identity.User.Rights.Contains(a));
        }
    }
}
