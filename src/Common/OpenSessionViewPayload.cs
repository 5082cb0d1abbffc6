using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Payload of OpenSessionView: a loaded session, or the file to load it from.
    /// </summary>
    public class OpenSessionViewPayload
    {
        public Session Session { get; set; }

        public string SessionFileFullPath { get; set; }
    }
}
