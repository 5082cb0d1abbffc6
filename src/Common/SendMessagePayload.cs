using System.Collections.Generic;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Payload of SendMessage: a text for the notification panel or a message box.
    /// </summary>
    public class SendMessagePayload
    {
        public SendMessagePayload()
        {
            Items = new List<string>();
        }

        public enum MessageType
        {
            Info,
            Information,
            Warning,
            Error,
            RecoveredSessions,
            AppError
        }

        public string Message { get; set; }

        public string Caption { get; set; }

        public MessageType SendMessageType { get; set; }

        public bool IsPopUp { get; set; }

        /// <summary>
        /// The session files of a RecoveredSessions message.
        /// </summary>
        public IList<string> Items { get; set; }
    }
}
