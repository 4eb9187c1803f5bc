/*
 * Drives the event wizard step where the user picks meeting locations, keeping
 * EventDetail.Locations in sync with three bound lists: the chosen locations, live search results
 * for the typed term, and venue suggestions. When the view is created it tries to get the device
 * position and country code, and later search and suggestion requests use them. Typing into
 * SearchTerm starts a search, and its result is kept only if no newer search has started since.
 * Adding a venue from search, from suggestions or from the venue detail screen updates
 * EventDetail, raises change notices for the chosen list and the subtitle, and clears the search
 * inputs. A standalone organizer step that has no next step and shows Cancel and Save buttons is
 * also declared here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Style.Button;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Platform.ICore.Services.Locations;
using Shared.BL.Interfaces;
using Shared.Core.Interface;
using Shared.Models.Event.Detail;
using Shared.Models.Event.Location;
using Shared.Models.Locations;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class ManageEventStepLocationViewModel : BaseManageEventStepViewModel
    {

        #region private members

        private readonly ILocationBL _locationBL;
        private readonly ILocationsService _locationService;

        /// <summary>
        /// Device position and country code set by RequestPermissionsAndDataAsync. It stays null if
        /// that lookup fails, and searches then send coordinates 0.0, 0.0 and a null country code.
        /// </summary>
        private Location _geolocation;
        private IEnumerable<Venue> _searchItems;

        private IEnumerable<Venue> _suggestions;
        private bool _isLoadingSuggestions;

        private ObservableCollection<EventVenueModel> _suggestedVenues;
        private bool _fromSuggestion;
        private bool _addressVisible;
        private string _address;
        private string _searchTerm;
        /// <summary>
        /// Counter raised each time a search starts. A reply is applied only if the counter still
        /// holds the value taken when that search began, so a slow reply for an older term cannot
        /// overwrite a newer one.
        /// </summary>
        private int _searchVersion;

        #endregion
        public ManageEventStepLocationViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL, ILocationBL locationBL, ILocalSettingsService settingsService) : base(eventBL, usageService, accountBL, settingsService)
        {
            _locationBL = locationBL;
            // The location service comes from the MvvmCross container, not from the constructor
            // parameters.
            _locationService = Mvx.IoCProvider.Resolve<ILocationsService>();
        }

        /// <summary>
        /// An async void override. The awaited lookup catches all of its own exceptions, so none
        /// escape from here.
        /// </summary>
        public override async void ViewCreated()
        {
            base.ViewCreated();

            Analyticsservice.LogEvent("create_event_locations", "IsLoggedIn", _accountBL.HasIdentifier().ToString());

            await RequestPermissionsAndDataAsync();
        }

        

        #region properties

        /// <summary>
        /// SelectedLocations and the subtitle are both computed from EventDetail, so replacing it
        /// raises change notices for both.
        /// </summary>
        public override EventDetail EventDetail
        {
            get => base.EventDetail;
            set
            {
                base.EventDetail = value;
                RaisePropertyChanged(() => SelectedLocations);
                RaisePropertyChanged(() => StepSubTitleLabel);
            }
        }

        /// <summary>
        /// Rebuilt on every read. It drops locations flagged for deletion, wraps each one in a
        /// model wired to RemoveLocationCommand, and reverses the order, so stored A, B, C show as
        /// C, B, A. The result is null when EventDetail or its Locations is null.
        /// </summary>
        public IList<EventLocationModel> SelectedLocations => EventDetail?.Locations?.Where(x => !x.Delete).ToList().Select(x => new EventLocationModel(EventDetail, x, null)
        {
            RemoveCommand = RemoveLocationCommand
        }).Reverse().ToList();


        public IEnumerable<Venue> SearchItems
        {
            get => _searchItems;
            set
            {
                _searchItems = value;
                RaisePropertyChanged(() => SearchItemModels);
                RaisePropertyChanged(() => SearchVisible);
            }
        }

        /// <summary>
        /// False when SearchItemModels is null, which happens while the term is blank or the
        /// address field is open.
        /// </summary>
        public bool SearchVisible => SearchItemModels?.Any() ?? false;

        public IEnumerable<EventVenueModel> SearchItemModels
        {
            get
            {
                // Gives no list while the term is blank or manual address entry is open, which
                // hides the search results.
                if (string.IsNullOrWhiteSpace(SearchTerm) || AddressVisible) return null;

                // The first row is always the typed term itself as a custom entry. Its
                // OtherCommand opens the address field instead of adding.
                var list = new List<EventVenueModel>
                {
                    new EventVenueModel(EventDetail, new Venue() { Name = SearchTerm})
                    {
                        Type = VenueType.CUSTOMSEARCH,
                        OtherCommand = ShowAddressCommand,
                    },
                };


                if (SearchItems?.Any() ?? false)
                {
                    // AddEnabled is false when a chosen location matches either the typed term
                    // with the current address, or this result's name and address. This keeps an
                    // already chosen venue from being added again.
                    list.AddRange(SearchItems.Select(searchItem => new EventVenueModel(EventDetail, searchItem)
                    {
                        AddCommand = AddSearchedLocationCommand,
                        AddEnabled = !SelectedLocations.Any(it => (it.Address == Address && it.Name == SearchTerm) || (it.Address == searchItem.Address && it.Name == searchItem.Name))
                    }));
                }

                return list;

            }
        }

        public IEnumerable<Venue> Suggestions
        {
            get => _suggestions;
            set
            {
                _suggestions = value;
                // A null or empty list leaves the previous SuggestedVenues in place, but
                // HasSuggestions is raised in either case.
                if (_suggestions?.Any() ?? false)
                {
                    SuggestedVenues = new ObservableCollection<EventVenueModel>(_suggestions?.Select(suggestion => new EventVenueModel(EventDetail, suggestion)
                    {
                        AddCommand = AddSuggestionLocationCommand,
                        MoreInfoCommand = MoreInfoCommand,
                        AddEnabled = !SelectedLocations.Any(it => (it.Address == Address && it.Name == SearchTerm) || (it.Address == suggestion.Address && it.Name == suggestion.Name))
                    }).ToList());
                }
                RaisePropertyChanged(() => HasSuggestions);
            }
        }

        public bool IsLoadingSuggestions
        {
            get => _isLoadingSuggestions;
            set
            {
                _isLoadingSuggestions = value;
                RaisePropertyChanged("IsLoadingSuggestions");
            }
        }

        public bool HasSuggestions => SuggestedVenues?.Any() ?? false;

        public ObservableCollection<EventVenueModel> SuggestedVenues
        {
            get => _suggestedVenues;
            set
            {
                _suggestedVenues = value;
                RaisePropertyChanged(() => SuggestedVenues);
            }
        }

        /// <summary>
        /// Asks for a low-accuracy fix within 500 ms and falls back to the last known position. It
        /// then takes the country code of the first reverse-geocoded placemark. Any exception,
        /// including one from a null location, is swallowed and leaves _geolocation unchanged.
        /// </summary>
        public async Task RequestPermissionsAndDataAsync()
        {
            try
            {
                var location = await Xamarin.Essentials.Geolocation.GetLocationAsync(new Xamarin.Essentials.GeolocationRequest(Xamarin.Essentials.GeolocationAccuracy.Low, TimeSpan.FromMilliseconds(500)));
                location ??= await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
                var placemarks = await Xamarin.Essentials.Geocoding.GetPlacemarksAsync(location);

                _geolocation = new Location()
                {
                    Coordinate = new LocationCoordinate()
                    {
                        Latitude = location.Latitude,
                        Longitude = location.Longitude
                    },
                    CountryCode = placemarks?.FirstOrDefault()?.CountryCode
                };
            }
            catch (Exception)
            {
            }
        }

        public async Task<Location> GetUserLocationAsync()
        {
            return await _locationService.GetLocation();
        }

        #endregion

        #region label properties

        public string EventWhereSuggestionTitleLabel => "EventWhereSuggestionTitle".Localize();
        public string SearchHint => "EnterALocation".Localize();
        public string AddressHint => "Address".Localize();
        public string AddLabel => "Add".Localize();

        public bool FromSuggestion
        {
            get => _fromSuggestion;
            set
            {
                _fromSuggestion = value;
                RaisePropertyChanged("FromSuggestion");
            }
        }

        #endregion

        /// <summary>
        /// IsLoadingSuggestions stays true only while the request runs. Errors go to App Center
        /// crash tracking and leave Suggestions as they were.
        /// </summary>
        public async Task LoadSuggestionsActionAsync()
        {
            try
            {
                IsLoadingSuggestions = true;

                Suggestions = await _locationBL.Suggestions(EventDetail, _geolocation);
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
            finally
            {
                IsLoadingSuggestions = false;
            }
        }


        #region search

        public bool AddressVisible
        {
            get => _addressVisible;
            set
            {
                _addressVisible = value;
                RaisePropertyChanged("AddressVisible");
            }
        }

        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                RaisePropertyChanged("Address");
            }
        }

        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                _searchTerm = value;
                RaisePropertyChanged("SearchTerm");
                // Not awaited, so every change starts a background search. That includes the
                // clearing done by the add and remove helpers.
                SearchLocationsActionAsync();
            }
        }

        public async Task SearchLocationsActionAsync()
        {
            // Example: typing "ca" and then "caf" gives versions 1 and 2. If the reply for "ca"
            // arrives after "caf" has started, 1 no longer equals 2 and that reply is dropped.
            var version = ++_searchVersion;
            try
            {
                var search = await _locationBL.Search(SearchTerm, new Location
                {
                    CountryCode = _geolocation?.CountryCode,
                    Coordinate = new LocationCoordinate
                    {
                        Latitude = _geolocation?.Coordinate.Latitude ?? 0.0,
                        Longitude = _geolocation?.Coordinate.Longitude ?? 0.0
                    }
                });

                // The check runs after the await, when _searchVersion may have moved on during the
                // request.
                if (version == _searchVersion)
                {
                    SearchItems = search;
                }
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
        }

        #endregion

        #region Commands

        public IMvxCommand AddCustomLocationCommand => new MvxCommand(() =>
        {
            // IsNullOrEmpty lets a whitespace-only term through. A truly empty term raises a
            // message aimed at the search field instead of adding an unnamed location.
            if (string.IsNullOrEmpty(SearchTerm))
            {
                Interaction.Raise(new InteractionMessageModel
                {
                    Field = "searchField",
                    Message = "Name_required".Localize(),
                });
                return;
            }

            AddLocation(SearchTerm, Address);
        });

        public IMvxCommand ShowMapCommand => new MvxCommand(() =>
        {
            var message = new InteractionMessageModel
            {
                Message = "ShowMapCommand"
            };
        });

        public IMvxCommand ShowAddressCommand => new MvxCommand(() =>
        {
            AddressVisible = true;
            SearchItems = null;
        });

        /// <summary>
        /// Ignores null rows and rows already disabled, then disables the row so a second tap adds
        /// nothing.
        /// </summary>
        public IMvxCommand<EventVenueModel> AddSearchedLocationCommand => new MvxCommand<EventVenueModel>((s) =>
        {
            if (s is null) return;
            if (!s.AddEnabled) return;

            AddLocation(s.Venue, false);
            s.AddEnabled = false;
        });

        public IMvxCommand<EventVenueModel> AddSuggestionLocationCommand => new MvxCommand<EventVenueModel>((s) =>
        {
            if (s is null) return;
            if (!s.AddEnabled) return;

            AddLocation(s.Venue, true);
            s.AddEnabled = false;
        });

        /// <summary>
        /// Routes a tapped search row: the custom entry opens manual address input, and any other
        /// row is added as a searched venue.
        /// </summary>
        public IMvxCommand<EventVenueModel> CommandAddSearch => new MvxCommand<EventVenueModel>((obj) =>
        {
            if (obj.Type == VenueType.CUSTOMSEARCH)
            {
                ShowAddressCommand.Execute(obj);
            }
            else
            {
                AddSearchedLocationCommand.Execute(obj);
            }
        });

        /// <summary>
        /// After removal, a suggestion with the same name and address becomes addable again. Search
        /// rows are rebuilt on read and are not touched here.
        /// </summary>
        public IMvxCommand<EventLocationModel> RemoveLocationCommand => new MvxCommand<EventLocationModel>((s) =>
        {
            if (s != null)
            {
                RemoveLocation(s.EventLocation);

                var suggestedVenue = SuggestedVenues?.FirstOrDefault(it => it.Venue.Name == s.EventLocation.Name
                                          && it.Venue.Address == s.EventLocation.Address);
                if (suggestedVenue != null)
                {
                    suggestedVenue.AddEnabled = true;
                }
            }
        });

        /// <summary>
        /// Opens the venue detail screen and waits for a Venue back. That venue's AddEnabled
        /// decides whether it is added or removed, and the tapped row's flag is then flipped to
        /// match. A null result changes nothing.
        /// </summary>
        public IMvxCommand<EventVenueModel> MoreInfoCommand => new MvxCommand<EventVenueModel>(async (s) =>
        {
            if (s is null) return;

            var venue = await NavigateAsync<VenuesDetailViewModel, VenuesDetailParameter, Venue>(new VenuesDetailParameter()
            {
                EventDetail = EventDetail,
                Venue = s.Venue,
            });
            if (venue != null)
            {
                if (venue.AddEnabled)
                {
                    AddLocation(venue, true);
                }
                else
                {
                    RemoveLocation(venue, true);
                }

                s.AddEnabled = !s.AddEnabled;
            }
        });

        #endregion

        #region overrides

        /// <summary>
        /// Fixed position 5 in the wizard. The step always counts as valid, so leaving it with no
        /// location is allowed.
        /// </summary>
        protected override int GetCurrentStepNumber() => 5;

        protected override bool IsStepValid() => true;

        protected override string GetStepTitleLabel() => GetTranslation("EventWhereToMeet");
        /// <summary>
        /// Shows a count message when any locations are chosen, otherwise a prompt to type or pick
        /// a suggestion.
        /// </summary>
        protected override string GetStepSubTitleLabel() => SelectedLocations != null && SelectedLocations.Any() ? GetTranslation("LocationsSelected", SelectedLocations?.Count()) : "TypeOrSelectSuggestion".Localize();
        protected override Type GetNextViewController()
        {
            return typeof(ManageEventStepOrganizerViewModel);
        }

        #endregion

        #region private methods

        /// <summary>
        /// After updating EventDetail, clearing SearchTerm also starts an empty-term search. That
        /// raises the search version and discards any reply still pending.
        /// </summary>
        private void AddLocation(Venue venue, bool fromSuggestions)
        {
            EventDetail.AddLocation(venue.ToEventLocation());
            FromSuggestion = fromSuggestions;
            RaisePropertyChanged(() => SelectedLocations);
            RaisePropertyChanged(() => StepSubTitleLabel);

            SearchTerm = string.Empty;
            AddressVisible = false;
            Address = string.Empty;
        }

        /// <summary>
        /// Mirrors the add overload and also records whether the change came from suggestions.
        /// </summary>
        private void RemoveLocation(Venue venue, bool fromSuggestions)
        {
            EventDetail.RemoveLocation(venue.ToEventLocation());
            FromSuggestion = fromSuggestions;
            RaisePropertyChanged(() => SelectedLocations);
            RaisePropertyChanged(() => StepSubTitleLabel);

            SearchTerm = string.Empty;
            AddressVisible = false;
            Address = string.Empty;
        }

        /// <summary>
        /// Adds a manually entered name and address. Unlike the venue overload, it leaves
        /// FromSuggestion unchanged and also empties SearchItems, which hides the result list.
        /// </summary>
        private void AddLocation(string name, string address)
        {
            EventDetail.AddLocation(new EventLocation()
            {
                Name = name,
                Address = address
            });
            RaisePropertyChanged(() => SelectedLocations);
            RaisePropertyChanged(() => StepSubTitleLabel);

            SearchTerm = string.Empty;
            Address = string.Empty;
            SearchItems = null;
            AddressVisible = false;
        }
        /// <summary>
        /// Used by RemoveLocationCommand. It removes an existing entry without clearing the search
        /// inputs.
        /// </summary>
        private void RemoveLocation(EventLocation location)
        {
            EventDetail.RemoveLocation(location);
            RaisePropertyChanged(() => SelectedLocations);
            RaisePropertyChanged(() => StepSubTitleLabel);
        }

        #endregion
    }

    /// <summary>
    /// Organizer step used on its own: IsSeperateStep is set, the progress bar is hidden, there is
    /// no next step, and the buttons are Cancel and Save.
    /// </summary>
    public class SeperateManageEventStepOrganizerViewModel : ManageEventStepOrganizerViewModel
    {
        public SeperateManageEventStepOrganizerViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL, ILocalSettingsService settingsService) : base(eventBL, usageService, accountBL, settingsService)
        {
            IsSeperateStep = true;
            ProgressBarHidden = true;
        }

        protected override Type GetNextViewController()
        {
            return null;
        }

        public override WizardButtonType GetLeftButtonType() => WizardButtonType.Cancel;
        public override WizardButtonType GetRightButtonType() => WizardButtonType.Save;
    }
}
