/*
 * Adapts the participant screen for a public event viewed before joining. GetEvent uses the public
 * _key until a participant key is known, and after that uses the participant endpoint.
 * HasResponded comes from a private flag instead of event data, there is no menu, and the left
 * wizard button closes the screen. Giving availability opens the public availability screen and
 * waits for an EventDetail result. It then stores the returned participant and key, closes this
 * screen and opens ParticipantEventViewModel with that key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Event.Actions.Availability.Parameters;
using Zenriria.Core.ViewModels.Event.Actions.Subscribe;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Models.Enums;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Detail
{
    public class PublicEventViewModel : ParticipantEventViewModel
    {
        private string _participantKey;
        /// <summary>
        /// Starts false and is set only after the availability screen returns a result, so the
        /// not-responded layout shows until then.
        /// </summary>
        private bool _hasResponded;

        public PublicEventViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL) : base(eventBL,
            usageService, accountBL)
        {
        }

        public override bool HasResponded => _hasResponded;

        public override async Task<EventDetail> GetEvent()
        {
            if (string.IsNullOrEmpty(_participantKey))
            {
                return await _eventBL.GetPublicEvent(_key);
            }

            return await _eventBL.GetParticipantEvent(_participantKey);
        }

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Cancel;
        }

        public override IMvxCommand LeftButtonCommand => CloseCommand;

        /// <summary>
        /// Returns null instead of a list, unlike the participant version, which returns an empty
        /// list when hidden.
        /// </summary>
        public override IList<MenuItem> GetMenuItems()
        {
            return null;
        }

        public override IMvxCommand SetAvailabilityCommand => new MvxCommand(async () =>
        {
            // Checks the available subscription dates instead of the participant's dates; a null
            // or empty result shows the "all dates full" message and stops.
            var userDates = EventDetail.SubscriptionDatesAvailable();
            if (userDates == null || !userDates.Any())
            {
                Interaction.Raise(new InteractionMessageModel
                {
                    Type = InterActionMessageType.Info,
                    Message = "SubscribeAllDatesAreFull".Localize()
                });

                return;
            }


            var result = await NavigateAsync<SetDateAvailabilityPublicEventViewModel, SetAvailabilityParameter,
                EventDetail>(
                new SetAvailabilityParameter
                {
                    EventDetail = EventDetail.Copy()
                });

            // A null result leaves the flag, Participant and key unchanged, and this screen stays
            // open.
            if (result != null)
            {
                // The flag is true only when the returned status is None; any other status leaves
                // HasResponded false.
                _hasResponded = result.Participant.ParticipantStatus == ParticipantStatus.None;

                Participant = result.Participant;
                _participantKey = Participant.Key;

                // Closes this screen first, then opens the participant screen with the new key in
                // its place.
                await CloseAsync();
                await NavigateAsync<ParticipantEventViewModel, string>(_participantKey);
            }
        });
    }
}
