/*
 * Feeds instrument reports into an InstrumentErrorHandler and checks what the handler publishes.
 * xUnit builds a new instance for each test, so each test gets a fresh handler, aggregator and
 * facade and empty result lists. Reports that are not startup checks must end as one
 * SendMessagePayload each, with a given type, text and popup flag. A handshake with a failed check
 * must instead go to StartupCheckMessage. Each test raises one report through the concrete facade
 * and then reads the two lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Container;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Brimerel.MIP.UI.App.WpfUI.Tests
{
    /// <summary>
    /// The instrument side reports through the platform's instrument facade; InstrumentErrorHandler
    /// turns each report into what the main window shows.
    /// </summary>
    public class InstrumentErrorTests
    {
        private readonly InstrumentFacade _device;
        private readonly List<SendMessagePayload> _messages = new List<SendMessagePayload>();
        private readonly List<Tuple<string, IList<StartupCheckItem>>> _startupChecks = new List<Tuple<string, IList<StartupCheckItem>>>();

        public InstrumentErrorTests()
        {
            TestBackEnd.Load();
            var eventAggregator = new EventAggregator();
            // The cast gives the test ReportInstrumentError, ReportFirmwareUpdateRequired and
            // ReportException, which IInstrumentFacade does not declare.
            _device = (InstrumentFacade)new FacadeFactory(null).GetInstrumentFacade();
            // The handler is not kept in a field. It is built only to connect the facade to the
            // aggregator.
            new InstrumentErrorHandler(_device, eventAggregator);
            // Both subscriptions use the publisher thread, so each payload is added to its list
            // while Publish runs.
            eventAggregator.GetEvent<SendMessage>().Subscribe(_messages.Add);
            eventAggregator.GetEvent<StartupCheckMessage>().Subscribe(_startupChecks.Add);
        }

        private static CommunicationMessageEventArgs Report(CommunicationMessageType type, params StartupCheckItem[] checks)
        {
            // Every report carries serial "SN1" and text "text", and the expected strings below
            // build on them.
            return new CommunicationMessageEventArgs { Type = type, SerialNumber = "SN1", Message = "text", StartupChecks = checks };
        }

        [Fact]
        public void FailedHandshakeChecksOpenTheStartupCheckDialogWithoutUndefinedStatuses()
        {
            // One failed check turns the report into a startup-check case, so SendMessage gets
            // nothing. The item with status 99, which is no CheckStatus member, is dropped,
            // leaving only "lamp".
            _device.ReportInstrumentError(Report(CommunicationMessageType.HandshakeFailed,
                new StartupCheckItem { Status = CheckStatus.Failed, Description = "lamp" },
                new StartupCheckItem { Status = (CheckStatus)99, Description = "unknown" }));

            Assert.Empty(_messages);
            var message = Assert.Single(_startupChecks);
            Assert.Equal("SN1", message.Item1);
            Assert.Equal("lamp", Assert.Single(message.Item2).Description);

            StartupCheckDialogViewModel accepted = null;
            // The dialog is built from the published serial and checks. Accepting it must hand
            // this same dialog to the callback given here.
            var dialog = new StartupCheckDialogViewModel(message.Item1, message.Item2, d => accepted = d, Guid.Empty);
            Assert.StartsWith("SN1 - ", dialog.Title);
            dialog.AcceptCommand.Execute(null);
            Assert.Same(dialog, accepted);
        }

        [Fact]
        public void AHandshakeWithNoFailedCheckIsAWarningListingEveryCheck()
        {
            // With only passed checks, the report becomes one warning. Its first line is "SN1 -
            // text", followed by one line per check: the resource text for Passed, a space and the
            // description.
            _device.ReportInstrumentError(Report(CommunicationMessageType.HandshakeFailed,
                new StartupCheckItem { Status = CheckStatus.Passed, Description = "lamp" },
                new StartupCheckItem { Status = CheckStatus.Passed, Description = "filter" }));

            var message = Assert.Single(_messages);
            Assert.Empty(_startupChecks);
            Assert.Equal(SendMessagePayload.MessageType.Warning, message.SendMessageType);
            var lines = message.Message.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            var passed = Brimerel.MIP.Platform.Domain.Resources.Platform_Domain.ResourceManager.GetString("CheckStatus_Passed");
            Assert.Equal(new[] { "SN1 - text", passed + " lamp", passed + " filter" }, lines);
        }

        [Theory]
        [InlineData(7, true, "SN1 - 7: text")]
        [InlineData(0, false, "SN1 - text")]
        public void ALostConnectionIsAWarningWithTheErrorCodeOnlyWhenPositive(int errorCode, bool isPopup, string expected)
        {
            // With code 7 the code goes between serial and text, as "SN1 - 7: text". Code 0 leaves
            // it out, and the popup flag passes through in both cases.
            var report = Report(CommunicationMessageType.LostConnectionOrLeftOver);
            report.InstrumentErrorCode = errorCode;
            report.IsPopup = isPopup;
            _device.ReportInstrumentError(report);

            var message = Assert.Single(_messages);
            Assert.Equal(expected, message.Message);
            Assert.Equal(isPopup, message.IsPopUp);
            Assert.Equal(SendMessagePayload.MessageType.Warning, message.SendMessageType);
        }

        [Fact]
        public void AFailedAcquisitionIsInfoWithoutPopup()
        {
            var report = Report(CommunicationMessageType.AcquisitionAndTransferDataFailed);
            // IsPopup is set to true to show that the handler turns the popup off for this type.
            // The message is the bare text, with no serial.
            report.IsPopup = true;
            _device.ReportInstrumentError(report);

            var message = Assert.Single(_messages);
            Assert.Equal(SendMessagePayload.MessageType.Info, message.SendMessageType);
            Assert.Equal("text", message.Message);
            Assert.False(message.IsPopUp);
        }

        [Fact]
        public void AFirmwareUpdateIsAWarningPopupNamingTheVersions()
        {
            _device.ReportFirmwareUpdateRequired(new FirmwareUpdateRequiredEventArgs { SerialNumber = "SN1", CurrentFwVersion = "1.0", MinimumRequiredFwVersion = "2.0" });

            var message = Assert.Single(_messages);
            Assert.True(message.IsPopUp);
            Assert.Equal(SendMessagePayload.MessageType.Warning, message.SendMessageType);
            Assert.Contains("SN1", message.Message);
            // The current version 1.0 must come before the minimum 2.0 in the text, following the
            // order of the resource's format arguments.
            Assert.True(message.Message.IndexOf("1.0", StringComparison.Ordinal) < message.Message.IndexOf("2.0", StringComparison.Ordinal));
        }

        [Fact]
        public void EachInnerExceptionBecomesOneErrorMessage()
        {
            // Two inner exceptions give two Error messages. Each carries its own exception's
            // message, in the same order.
            _device.ReportException(new AggregateException(new InvalidOperationException("first"), new TimeoutException("second")));

            Assert.Equal(new[] { "first", "second" }, _messages.Select(m => m.Message));
            Assert.All(_messages, m => Assert.Equal(SendMessagePayload.MessageType.Error, m.SendMessageType));
        }
    }
}
