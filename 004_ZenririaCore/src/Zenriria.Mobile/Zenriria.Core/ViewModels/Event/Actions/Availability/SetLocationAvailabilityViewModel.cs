/*
 * Shows the event's locations as one list section on a wizard step, where the participant marks
 * the locations they like. Setting EventDetail copies its locations and rebuilds the section, so
 * each row reflects the participant's existing likes. Every row shares one command that flips the
 * row's liked flag and records the change on the location. This step follows the date steps and
 * offers Previous and Save buttons.
 */
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.Sections.Event;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Event.Actions.Availability.Parameters;
using Zenriria.Core.ViewModels.Event.Overview;
using MvvmCross.Commands;
using Shared.Models.Event.Detail;
using Shared.Models.Event.Location;
using System.Collections.Generic;
using System.Linq;
using IEventBL = Shared.BL.Interfaces.IEventBL;
using ZenririaResource = Zenriria.Core.Resources.Localization.Zenriria;
using Zenriria.Core.Extensions;
using Shared.BL.Interfaces;
using Zenriria.Core.Services.Navigation;

namespace Zenriria.Core.ViewModels.Event.Actions.Availability
{
    public class SetLocationAvailabilityViewModel : SetAvailabilityViewModel
    {
        private IEnumerable<EventSection> _sections;
        private IEnumerable<EventLocation> _eventLocations;

        public SetLocationAvailabilityViewModel(IEventBL eventBL, IAccountBL accountBL) : base(eventBL, accountBL)
        {
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            Analyticsservice.LogEvent("event_availability_location", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
        }

        public override string GetTitle() => "Location".Localize();
        public override EventDetail EventDetail
        {
            get => base.EventDetail;
            set
            {
                // The base property is assigned first because InitializeSections reads EventDetail
                // and its participant while building the rows.
                base.EventDetail = value;

                EventLocations = value.Locations;
                InitializeSections();
            }
        }

        /// <summary>
        /// Flips the row's local flag, then passes the new state with the event's participant to
        /// the location, so the displayed state and the model stay matched.
        /// </summary>
        public IMvxCommand<EventLocationModel> LikeLocationCommand = new MvxCommand<EventLocationModel>(s => 
        {
            s.Liked = !s.Liked;
            s.EventLocation.Like(s.EventDetail.Participant, s.Liked);
        });

        private void InitializeSections()
        {
            // With no locations, Sections keeps its previous value instead of being cleared.
            if (EventLocations != null)
            {
                IList<EventSection> eventSections = new List<EventSection>();
                EventSection eventSection1 = new EventSection();

                // Each row starts selected when the participant has already liked that location.
                eventSection1.Rows.AddRange(EventLocations.Select(x => new EventLocationModel(EventDetail, x, ActionButtonType.Like) { ActionCommand = LikeLocationCommand, ActionButtonSelected = x.DidLike(EventDetail.Participant)}));

                eventSections.Add(eventSection1);
                Sections = eventSections;
            }
        }

        public IEnumerable<EventSection> Sections
        {
            get => _sections;
            set
            {
                _sections = value;
                RaisePropertyChanged(nameof(Sections));
            }
        }

        public IEnumerable<EventLocation> EventLocations
        {
            get => _eventLocations;
            set
            {
                _eventLocations = value;
                RaisePropertyChanged(nameof(EventLocations));
            }
        }

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Previous;
        }

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Save;
        }

        protected override int GetCurrentStepNumber()
        {
            // Counts one step per date that SetAvailabilityDatesWithParticipant returns for this
            // participant, and this step comes after them; three dates give step 4.
            return EventDetail.SetAvailabilityDatesWithParticipant(EventParticipant).Count() + 1;
        }
    }
}
