/*
 * Shows the details of one venue and returns that venue to the caller when the user taps add or
 * remove. Prepare stores the venue and event detail passed in. ViewCreated then copies the venue's
 * name, address, description, opening hours, geocode and images into bindable properties, so
 * Prepare must run first. The spacing constraints, button style and add/remove flags are computed
 * from the venue on each read. The add/remove command completes CloseCompletionSource with the
 * venue and closes, leaving the caller to act on the choice.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style.Button;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.Models.Event.Detail;
using Shared.Models.Locations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zenriria.Core.ViewModels.Event
{
    /// <summary>
    /// Navigation argument carrying the venue to show and the event it belongs to.
    /// </summary>
    public class VenuesDetailParameter
    {
        public Venue Venue { get; set; }
        public EventDetail EventDetail { get; set; }
    }

    public class VenuesDetailViewModel : BaseViewModel, IMvxViewModel<VenuesDetailParameter, Venue>
    {
        private EventVenueImageModel _image;
        private VenueGeocode _venueGeocode;
        private string _openingHoursLabel;
        private string _nameLabel;
        private string _descriptionLabel;
        private string _addressLabel;
        private IEnumerable<VenueImage> _venueImage;
        public IEnumerable<EventVenueImageModel> _eventVenueImageModel;
        private EventDetail _eventDetail;
        private string _titleLabel;
        private Venue _venue;

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    IOSPosition = IOSPosition.Left,
                    Command = CloseCommand,
                    TranslationKey = "Close"
                }
            };
        }

        public void Prepare(VenuesDetailParameter parameter)
        {
            // Only stores the values; nothing is read from Venue until ViewCreated.
            EventDetail = parameter.EventDetail;
            Venue = parameter.Venue;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Labels are filled here rather than in Prepare. Each setter raises its own change
            // notification, so bindings refresh once the view exists.
            TitleLabel = GetTranslation("EventWhereSuggestionTitle");
            NameLabel = Venue.Name;
            AddressLabel = Venue.Address;
            DescriptionLabel = Venue.Description;
            OpeningHoursLabel = Venue.OpeningHours;
            VenueGeocode = Venue.Geocode;
            // Builds one image model per venue image from its TemplateUrl, so Images must not be
            // null here. ToList fixes the sequence, so Image and later readers see the same
            // instances.
            EventVenueImageModel = Venue.Images.Select(image => new EventVenueImageModel(image.TemplateUrl)).ToList();
            // The first image is shown initially, or null when the venue has no images.
            Image = EventVenueImageModel.FirstOrDefault();

        }
        
        /// <summary>
        /// Gives 16 units of spacing above the opening hours when there is text, and 0 when the
        /// text is null or empty so the gap collapses. The description's bottom spacing follows the
        /// same rule.
        /// </summary>
        public float OpeningTopConstrain => string.IsNullOrEmpty(OpeningHoursLabel) ? 0 : 16;
        public float DescriptionBottomConstrain => string.IsNullOrEmpty(DescriptionLabel) ? 0 : 16;
        /// <summary>
        /// A venue that can be added gets the Secondary style. One that cannot be added, where
        /// AddEnabled is false, gets Default, which matches RemoveEnabled being true.
        /// </summary>
        public ButtonType ButtonType => !Venue.AddEnabled ? ButtonType.Default : ButtonType.Secondary;
        public bool AddEnabled => Venue.AddEnabled;
        /// <summary>
        /// Always the inverse of AddEnabled, so exactly one of the add and remove actions is
        /// enabled.
        /// </summary>
        public bool RemoveEnabled => !Venue.AddEnabled;

        public override string GetTitle()
        {
            return GetTranslation("Locations");
        }
        public string AverageRatingLabel => GetTranslation("AverageRating");
        public string AddLabel => GetTranslation("Add");
        public string RemoveLabel => GetTranslation("Remove");
        public EventVenueImageModel Image
        {
            get => _image;
            set
            {
                _image = value;
                RaisePropertyChanged(nameof(Image));
            }
        }

        public VenueGeocode VenueGeocode
        {
            get => _venueGeocode;
            set
            {
                _venueGeocode = value;
                RaisePropertyChanged(nameof(VenueGeocode));
            }
        }

        public string OpeningHoursLabel
        {
            get => _openingHoursLabel;
            set
            {
                _openingHoursLabel = value;
                RaisePropertyChanged(nameof(OpeningHoursLabel));
            }
        }

        public string NameLabel
        {
            get => _nameLabel;
            set
            {
                _nameLabel = value;
                RaisePropertyChanged(nameof(NameLabel));
            }
        }

        public string DescriptionLabel
        {
            get => _descriptionLabel;
            set
            {
                _descriptionLabel = value;
                RaisePropertyChanged(nameof(DescriptionLabel));
            }
        }

        public string AddressLabel
        {
            get => _addressLabel;
            set
            {
                _addressLabel = value;
                RaisePropertyChanged(nameof(AddressLabel));
            }
        }

        public IEnumerable<VenueImage> VenueImage
        {
            get => _venueImage;
            set
            {
                _venueImage = value;
                RaisePropertyChanged(nameof(VenueImage));
            }
        }
        public IEnumerable<EventVenueImageModel> EventVenueImageModel
        {
            get => _eventVenueImageModel;
            set
            {
                _eventVenueImageModel = value;
                RaisePropertyChanged(nameof(EventVenueImageModel));
            }
        }
        public EventDetail EventDetail
        {
            get => _eventDetail;
            set
            {
                _eventDetail = value;
                RaisePropertyChanged(nameof(EventDetail));
            }
        }

        public string TitleLabel
        {
            get => _titleLabel;
            set
            {
                _titleLabel = value;
                RaisePropertyChanged(nameof(TitleLabel));
            }
        }

        public Venue Venue
        {
            get => _venue;
            set
            {
                _venue = value;
                RaisePropertyChanged(nameof(Venue));
            }
        }

        public IMvxCommand AddOrRemoveLocationSelectedCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // The same command serves both add and remove and only reports which venue was
                    // shown. The result is set before CloseAsync is awaited.
                    CloseCompletionSource?.TrySetResult(Venue);

                    await CloseAsync();
                });
            }
        }
        /// <summary>
        /// Set by the caller that awaits this screen. If it is left null, the venue is not reported
        /// back.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
