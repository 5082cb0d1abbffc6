/*
 * Backstage view model for starting a new session. It loads known instruments, instrument types
 * and the current user's default instrument from facades, then exposes the default plus one
 * instrument for each other type. Loading runs on construction, after each UserLoggedIn event and
 * after the settings facade reports a changed default. CreateNewSession turns a chosen Instrument
 * into a product string and a protocol and publishes them as a CreateNewSession event.
 * DefaultInstrument and OtherInstruments are announced together, since the second is computed from
 * the first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.App.WpfUI.Views;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class NewAndRecentBackStageViewModel : BackstageViewModelBase
    {
        #region fields
        
        private IFacadeFactory _facadeFactory;
        private ISettingsFacade _settingsFacade;
        private IInstrumentFacade _instrumentFacade;
        private IAuthorization _authorization;

        /// <summary>
        /// Filled by GetDefaultInstrument; OtherInstruments reads these three on each get, so they
        /// are refreshed together.
        /// </summary>
        private Instrument _defaultInstrument;
        private IEnumerable<InstrumentType> _instrumentTypes;
        private IEnumerable<Instrument> _instruments;

        #endregion

        #region constructor

        [ImportingConstructor]
        public NewAndRecentBackStageViewModel(
            IEventAggregator eventAggregator,
            IFacadeFactory facadeFactory,
            IAuthorization authorization)
            : base(eventAggregator)
        {
            ViewName = ViewNames.OPEN_BACKSTAGE;
            _facadeFactory = facadeFactory;
            _settingsFacade = _facadeFactory.GetSettingsFacade("");
            _instrumentFacade = _facadeFactory.GetInstrumentFacade();
            // A default changed through the facade reloads everything; a fetched default only
            // replaces DefaultInstrument, whose setter notifies both properties.
            _settingsFacade.SetCurrentUserDefaultInstrumentEvent += (s, e) => GetDefaultInstrument();
            _settingsFacade.GetCurrentUserDefaultInstrumentEvent += (s, e) => DefaultInstrument = e.Result;
            _authorization = authorization;
            // The command parameter must be an Instrument or the cast throws; the tuple carries
            // the product string built from the type's ProductId and Identifier, then the
            // CommProtocol.
            CreateNewSession = new RelayCommand(instrument =>
            {
                eventAggregator.GetEvent<CreateNewSession>().Publish(
                    new Tuple<string, string>
                    (InstrumentIdentification.GetProduct(((Instrument)instrument).InstrumentType.ProductId,
                                                         ((Instrument)instrument).InstrumentType.Identifier),
                        ((Instrument)instrument).CommProtocol));
            });
            eventAggregator.GetEvent<UserLoggedIn>().Subscribe(_ => GetDefaultInstrument());
            GetDefaultInstrument();
        }

        #endregion

        #region commands

        public RelayCommand CreateNewSession { get; set; }

        #endregion

        #region properties

        public bool IsCreateEnabled
        {
            get { return _authorization.HasRightsForAny(default(Activity)); }
        }

        public Instrument DefaultInstrument
        {
            get { return _defaultInstrument; }
            private set
            {
                _defaultInstrument = value;
                OnPropertyChanged(() => DefaultInstrument);
                OnPropertyChanged(() => OtherInstruments);
            }
        }

        public IEnumerable<Instrument> OtherInstruments
        {
            get
            {
                
                // Drops the default instrument's type; with no default all types stay, and while
                // types are not loaded the list is empty.
                var validTypes = _instrumentTypes?.Where(t => DefaultInstrument == null ||
                                                              (t.Id != DefaultInstrument.InstrumentType.Id))
                                                 .ToList() ??
                                 new List<InstrumentType>();

                var foundInstruments=new List<Instrument>();

                // Types are visited by Name and each contributes the first known instrument of
                // that type, so types without instruments are skipped; e.g. types B, A, C with
                // instruments only for C and A give A's, then C's.
                foreach (var instrumentType in validTypes.OrderBy(x => x.Name))
                {
                    var foundInstrument = _instruments.Where(x => x.InstrumentType.Id == instrumentType.Id).FirstOrDefault();
                    if (foundInstrument != null)
                    {
                        foundInstruments.Add(foundInstrument);
                    }
                }

                return foundInstruments;
            }
        }

        #endregion

        #region private helpers

        /// <summary>
        /// The three awaits run one after another; the field is set directly rather than through
        /// the setter, and both notifications are raised once at the end.
        /// </summary>
        private async void GetDefaultInstrument()
        {
            _instruments = await _instrumentFacade.GetKnownInstruments();
            _instrumentTypes = await _settingsFacade.GetInstrumentTypes();
            _defaultInstrument = await _settingsFacade.GetCurrentUserDefaultInstrument();
            OnPropertyChanged(() => DefaultInstrument);
            OnPropertyChanged(() => OtherInstruments);
        }

        #endregion
    }
}
