/*
 * Turns instrument facade events into application messages on the Prism event aggregator. The
 * constructor subscribes three handlers, so events raised before construction are not seen. Caught
 * exceptions and most instrument errors become SendMessage payloads. A handshake failure with at
 * least one failed startup check instead publishes a StartupCheckMessage. Firmware-update requests
 * always become pop-up warnings.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;

using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.App.WpfUI
{
    public class InstrumentErrorHandler
    {
        private IInstrumentFacade _facade;
        private IEventAggregator _eventAggregator;

        public InstrumentErrorHandler(IInstrumentFacade facade, IEventAggregator eventAggregator)
        {
            this._facade = facade;
            this._eventAggregator = eventAggregator;

            // One Error message is published per inner exception; the outer exception's own
            // message is not published, and IsPopUp is left unset.
            this._facade.ExceptionCaught += (s, e) =>
            {
                foreach (var innerException in e.Exception.InnerExceptions)
                {
                    _eventAggregator.GetEvent<SendMessage>().Publish(new SendMessagePayload()
                    {
                        Message = innerException.Message,
                        SendMessageType = SendMessagePayload.MessageType.Error
                    });
                }
            };

            // The branches pick the text, severity and pop-up flag. Only the lost-connection
            // branch can set isPopup, so every other path publishes a non-pop-up message.
            this._facade.InstrumentError += (s, e) =>
            {
                string message = string.Empty;
                SendMessagePayload.MessageType messageType;
                bool isPopup = false;

                if (e.Type == CommunicationMessageType.HandshakeFailed)
                {
                    // Any failed check sends the whole check list to the startup-check view. If no
                    // check failed, including when the list is empty, a plain warning is built
                    // instead.
                    if (e.StartupChecks.Any(c => c.Status == CheckStatus.Failed))
                    {
                        var serial = e.SerialNumber;
                        // The tuple carries the serial number and the checks whose Status is a
                        // defined CheckStatus value; undefined status values are dropped from the
                        // list.
                        _eventAggregator.GetEvent<StartupCheckMessage>().Publish(new Tuple<string, System.Collections.Generic.IList<StartupCheckItem>>(serial, e.StartupChecks.Where(i => Enum.IsDefined(typeof(CheckStatus), i.Status)).ToList()));
                        // Returning here skips the SendMessage publish at the end, so this case
                        // produces no text message.
                        return;
                    }
                    else
                    {
                        message = ParseStartupCheckFailedMessage(e);
                        messageType = SendMessagePayload.MessageType.Warning;
                    }
                }
                else if (e.Type == CommunicationMessageType.LostConnectionOrLeftOver)
                {
                    isPopup = e.IsPopup;
                    // An error code above zero is put into the text. For example, serial "A1",
                    // code 12 and message "Timeout" give "A1 - 12: Timeout". With code 0 or below,
                    // the result is "A1 - Timeout".
                    if (e.InstrumentErrorCode > 0)
                    {
                        message = string.Format("{0} - {1}: {2}", e.SerialNumber, e.InstrumentErrorCode, e.Message);
                    }
                    else
                    {
                        message = string.Format("{0} - {1}", e.SerialNumber, e.Message);
                    }

                    messageType = SendMessagePayload.MessageType.Warning;
                }
                else if (e.Type == CommunicationMessageType.AcquisitionAndTransferDataFailed)
                {
                    // Acquisition and transfer failures are reported at Info level with the raw
                    // message, unlike the Warning used by the other branches.
                    message = e.Message;
                    messageType = SendMessagePayload.MessageType.Info;
                }
                else
                {
                    message = e.Message;
                    messageType = SendMessagePayload.MessageType.Warning;
                }

                SendMessagePayload payload = new SendMessagePayload
                {
                    IsPopUp = isPopup,
                    Message = message,
                    SendMessageType = messageType
                };

                _eventAggregator.GetEvent<SendMessage>().Publish(payload);
            };

            this._facade.FirmwareUpdateRequiredEvent += (s, e) =>
                {
                    var message = new SendMessagePayload
                    {
                        Message = ParseUpdateRequestedMessage(e),
                        SendMessageType = SendMessagePayload.MessageType.Warning,
                        IsPopUp = true
                    };

                    _eventAggregator.GetEvent<SendMessage>().Publish(message);
                };
        }

        private string ParseUpdateRequestedMessage(FirmwareUpdateRequiredEventArgs e)
        {
            // The resource format receives the serial number, current firmware version and minimum
            // required version, in that order, as arguments 0 to 2.
            return string.Format(Brimerel.MIP.Platform.Domain.Resources.Platform_Domain.FirmwareUpdateRequested, e.SerialNumber, e.CurrentFwVersion, e.MinimumRequiredFwVersion);
        }

        private string ParseStartupCheckFailedMessage(CommunicationMessageEventArgs e)
        {
            // Starts with "serial - message" and adds one line per startup check.
            string parsedMessage = string.Format("{0} - {1}", e.SerialNumber, e.Message);
            foreach (var checkResult in e.StartupChecks)
            {
                // The status label is looked up by the key "CheckStatus_" plus the enum value's
                // name. If no such resource exists, GetString yields null, which concatenates as
                // empty, leaving just a space before the description.
                parsedMessage += Environment.NewLine + Brimerel.MIP.Platform.Domain.Resources.Platform_Domain.ResourceManager.GetString("CheckStatus_" + checkResult.Status) + " " + checkResult.Description;
            }
            return parsedMessage;
        }

        private string ParseHandshakeFailedMessage(CommunicationMessageEventArgs e)
        {
            if (e.InstrumentErrorCode > 0)
            {
                return string.Format("{0} - {1}: \"{2}\"", e.SerialNumber, e.InstrumentErrorCode, e.Message);
            }
            else
            {
                return string.Format("{0} - {1}", e.SerialNumber, e.Message);
            }
        }
    }
}
