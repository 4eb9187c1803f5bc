/*
 * Abstract wizard step in which a participant records availability for an event. Prepare receives
 * an EventDetail, and its setter derives EventParticipant from it. The left and right buttons
 * resolve to cancel or previous and to save or next. Saving runs OnSaveAsync under the _isSaving
 * guard, which OnSaveFinished clears. OnSaveAsync checks the participant's responses against the
 * event type, persists them, completes CloseCompletionSource, closes the stack and shows a
 * confirmation. For state restore, the EventDetail is kept as JSON in Preferences, and only a
 * marker key is put in the bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Util.Presentation;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Services;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Models.Enums;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Shared.Models.Event.Location;

namespace Zenriria.Core.ViewModels.Event.Actions.Availability
{
    public abstract class SetAvailabilityViewModel : BaseStepViewModel,
        IMvxViewModel<EventDetail, EventDetail>
    {
        protected readonly IEventBL _eventBL;
        protected readonly IAccountBL _accountBL;

        private EventDetail _eventDetail;
        /// <summary>
        /// Set at the start of OnSaveAsync and cleared in OnSaveFinished; while true, SaveCommand
        /// ignores further taps.
        /// </summary>
        private bool _isSaving;

        protected SetAvailabilityViewModel(
            IEventBL eventBL,
            IAccountBL accountBL)
        {
            _eventBL = eventBL;
            _accountBL = accountBL;
            
            ProgressBarHidden = true;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // Logs "True" or "False" depending on whether the account has an identifier.
            Analyticsservice.LogEvent("event_availability_participant",
                "IsLoggedIn",
                _accountBL.HasIdentifier().ToString());
        }

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    // Cancel is the only menu item, placed on the left on iOS.
                    IOSPosition = IOSPosition.Left,
                    TranslationKey = "Cancel",
                    Command = CancelCommand,
                    Enabled = true,
                    Order = 0
                }
            };
        }

        #region IMvxViewModel

        public void Prepare(EventDetail parameter)
        {
            EventDetail = parameter;
        }

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);
			Preferences.Set(nameof(SetAvailabilityViewModel), JsonConvert.SerializeObject(EventDetail), nameof(SaveStateToBundle));
			// Only the presence of this key is checked on reload; the data itself lives in
			// Preferences.
			bundle.Data["parameter"] = "X";
		}

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // Without the marker nothing was saved, so EventDetail is left as it is.
            if (!state.Data.ContainsKey("parameter"))
            {
                return;
            }

            Prepare(JsonConvert.DeserializeObject<EventDetail>(
                Preferences.Get(nameof(SetAvailabilityViewModel), string.Empty, nameof(SaveStateToBundle))));
            // The stored copy is removed once it has been read back.
            Preferences.Remove(nameof(SetAvailabilityViewModel), nameof(SaveStateToBundle));
        }

        #endregion

        public virtual EventDetail EventDetail
        {
            get => _eventDetail;
            set
            {
                _eventDetail = value;
                // The value must not be null, because its Participant is read. A missing
                // participant gets a fresh EventParticipant, so later code can read
                // EventParticipant.Id directly.
                if (_eventDetail.Participant == null)
                {
                    EventParticipant = new EventParticipant();
                }
                else
                {
                    EventParticipant = _eventDetail.Participant;
                }

                RaisePropertyChanged(() => EventDetail);
            }
        }

        public EventParticipant EventParticipant { get; set; }

        public string PlaceHolder => "Remark".Localize();

        #region UI

        /// <summary>
        /// A Cancel button type maps to CancelCommand; any other type maps to PreviousCommand.
        /// </summary>
        public override IMvxCommand LeftCommand =>
            LeftButtonType == WizardButtonType.Cancel
                ? CancelCommand
                : PreviousCommand;


        public override IMvxCommand RightCommand =>
            RightButtonType == WizardButtonType.Save
                ? SaveCommand
                : NextCommand;

        public virtual IMvxCommand CancelCommand =>
            new MvxCommand(async () =>
            {
                await ChangePresentationAsync(new CloseStackPresentationHint());
            });

        public virtual IMvxCommand PreviousCommand =>
            new MvxCommand(async () =>
            {
                // Android closes the current fragment through a presentation hint; other platforms
                // close this view model.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await ChangePresentationAsync(new AndroidCloseFragmentPresentationHint());
                }
                else
                {
                    await CloseAsync();
                }
            });

        /// <summary>
        /// Does nothing here; subclasses can override it.
        /// </summary>
        public virtual IMvxCommand NextCommand =>
            new MvxCommand(() => { });

        public virtual IMvxCommand SaveCommand =>
            new MvxCommand(() =>
            {
                if (_isSaving)
                {
                    return;
                }

                // OnSaveFinished passed here is what resets _isSaving, and HandleExceptionAsync
                // receives failures such as the DTPException thrown during validation.
                TaskNotifier = SyterelNotifyTask.Create(OnSaveAsync, HandleExceptionAsync, OnSaveFinished);
            });
        #endregion

        /// <summary>
        /// Optional; when set, it receives the saved EventDetail before the stack closes.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        #region Methods

        protected override int GetTotalStepNumbers()
        {
            // Example: with 3 availability dates and 2 locations the total is 3 + 1 = 4; with a
            // single location it is 3.
            return EventDetail
                       .SetAvailabilityDatesWithParticipant(EventParticipant)
                       .Count() +
                   (EventDetail.Locations.Count() > 1 ? 1 : 0);
        }
        #endregion

        #region Actions

        private async Task OnSaveAsync()
        {
            _isSaving = true;

			// For these types, every date needs a response from this participant. An empty Dates
			// list passes, because All is true on no elements.
			if ((EventDetail.EventType == EventType.None || EventDetail.EventType == EventType.Date || EventDetail.EventType == EventType.Combo) && !EventDetail.Dates.All(x => x.Responses.Any(r => r.ParticipantId == EventParticipant.Id)))
			{
				throw new DTPException("SpecifyYourAvailability");
			}

			// For time-based types, one answered date is enough. An empty Dates list fails Any and
			// throws.
			if ((EventDetail.EventType == EventType.Time || EventDetail.EventType == EventType.TimeWithDuration) && !EventDetail.Dates.Any(x => x.Responses.Any(r => r.ParticipantId == EventParticipant.Id)))
			{
				throw new DTPException("SpecifyYourAvailability");
			}

            // The returned detail goes to the completion source; EventDetail itself is not
            // replaced.
            var eventDetail = await _eventBL.SetAvailability(EventDetail);

            Analyticsservice.LogEvent("action_click_availability_participant",
                "IsLoggedIn",
                _accountBL.HasIdentifier().ToString());

            CloseCompletionSource?.TrySetResult(eventDetail);

            await ChangePresentationAsync(new CloseStackPresentationHint());

            Interaction.Raise(new InteractionMessageModel
            {
                Type = InterActionMessageType.Info,
                Message = "Your_availability_has_been_saved".Localize()
            });
        }
        
        private void OnSaveFinished()
        {
            // Clearing the flag lets the save button start another save.
            _isSaving = false;
        }

        #endregion
    }
}
