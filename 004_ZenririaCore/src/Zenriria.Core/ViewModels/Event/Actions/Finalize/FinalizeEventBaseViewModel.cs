/*
 * Drives the final-date step of the event finalizing wizard and returns the finalized event to
 * whoever opened it. A caller passes an EventDetail through Prepare, and setting it triggers
 * InitializeSections so subclasses can build Sections. The Save command calls FinalizeEventAsync,
 * which picks a business-layer call by event type, then completes CloseCompletionSource with the
 * result, closes the navigation stack, logs analytics and shows a localized confirmation. Cancel,
 * Close and Previous differ in what they do to CloseCompletionSource: canceled, completed with the
 * current EventDetail, or left untouched. EventDetail survives process restarts through
 * Preferences rather than the bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.Util.Configuration;
using Zenriria.Core.Util.Presentation;
using Zenriria.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Plugin.Multilingual;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Models.Enums;
using Shared.Models.Event.Detail;
using Xamarin.Essentials;

namespace Zenriria.Core.ViewModels.Event.Actions.Finalize
{
    /// <summary>
    /// Receives an EventDetail as its navigation parameter; the result reaches the opener through
    /// CloseCompletionSource.
    /// </summary>
    public abstract class FinalizeEventBaseViewModel : BaseStepViewModel, IMvxViewModel<EventDetail, EventDetail>
    {
        protected readonly IEventBL EventBL;
        protected readonly IAccountBL _accountBL;
        private EventDetail _eventDetail;
        private IEnumerable<EventSection> _sections;

        protected FinalizeEventBaseViewModel(IEventBL eventBL, IAccountBL accountBL)
        {
            EventBL = eventBL;
            _accountBL = accountBL;
        }

        public EventDetail EventDetail
        {
            get => _eventDetail;
            // InitializeSections is skipped for null, so subclass overrides can assume EventDetail
            // is set. The change is raised in both cases.
            set
            {
                _eventDetail = value;
                if (_eventDetail != null)
                {
                    InitializeSections();
                }

                RaisePropertyChanged("EventDetail");
            }
        }
        
        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    IOSPosition = IOSPosition.Left,
                    Order = 0,
                    TranslationKey = "Cancel",
                    Command = CancelCommand
                }
            };
        }
        
        // custom navigation
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            // The serialized event goes into Preferences under this class's name, in the
            // "SaveStateToBundle" store, because the bundle only holds strings. The bundle keeps
            // just the "parameter" key as a marker that saved state exists.
            base.SaveStateToBundle(bundle);
            var saveStateString =
                JsonConvert.SerializeObject(EventDetail); 
            Preferences.Set(nameof(FinalizeEventBaseViewModel), saveStateString, "SaveStateToBundle");
            bundle.Data["parameter"] = "X";
        }
        
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // Without the marker nothing was saved, so Preferences is not read.
            if (!state.Data.ContainsKey("parameter")) return;
            Prepare(
                JsonConvert.DeserializeObject<EventDetail>(
                    Preferences.Get(
                        nameof(FinalizeEventBaseViewModel)
                        , string.Empty, "SaveStateToBundle")));
            // The entry is deleted once it has been read, so a later reload does not restore an
            // outdated event.
            Preferences.Remove(nameof(FinalizeEventBaseViewModel));
        }

        public virtual void Prepare(EventDetail parameter)
        {
            EventDetail = parameter;
        }

        public IEnumerable<EventSection> Sections
        {
            get => _sections;
            set
            {
                // SetProperty raises only when the reference changes. The explicit raise also
                // notifies when the same collection is assigned again.
                SetProperty(ref _sections, value);
                RaisePropertyChanged("Sections");
            }
        }
        
        public virtual void InitializeSections()
        {
        }


        public virtual IMvxCommand CancelCommand => new MvxCommand(async() =>
        {
            // The opener's await is canceled before closing. Android closes just this view; other
            // platforms close the whole presented stack with a hint.
            CloseCompletionSource?.TrySetCanceled();
            
            if (DeviceInfo.Platform.Equals(DevicePlatform.Android))
            {
                await CloseAsync();
            }
            else
            {
                await ChangePresentationAsync(new CloseStackPresentationHint());
            }
        });

        protected IMvxCommand SaveCommand => new MvxCommand(async () =>
        {
            // Order matters here: the opener gets the finalized event before the stack closes, and
            // the message is raised last. HandleExceptionAsync is passed to the notifier together
            // with the work.
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                    var eventDetail = await FinalizeEventAsync();
                    CloseCompletionSource?.TrySetResult(eventDetail);
                    
                    await ChangePresentationAsync(new CloseStackPresentationHint());
                    
                    // EventType and the texts are read from the EventDetail property, not from the
                    // returned eventDetail.
                    if (EventDetail.EventType == EventType.Registration)
                    {
                        Analyticsservice.LogEvent("action_click_registration_date", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
                    }
                    
                    string message;
                    if (EventDetail.EventType == EventType.Roster)
                    {
                        Analyticsservice.LogEvent("action_click_roster_date", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
                        message = "RosterUpdateMessage".Localize();
                    }
                    else
                    {
                        // This default text is kept as is when the right button is UndoFinalize.
                        message = "__has_unset_the_date_for_the_event____".Localize(EventDetail.Organizer.Name,EventDetail.Title);
                        if(GetRightButtonType() != WizardButtonType.UndoFinalize)
                        {
                            // Picked dates come from the event the server returned, not from the
                            // local copy.
                            var selectedOptions = eventDetail.Dates.Where(x=>x.Picked);

                            if (EventDetail.EventType == EventType.Evaluation)
                            {
                                message = "FinalDateSetParticipantsNotified".Localize();
                            }
                            else if (selectedOptions.Count() == 1)
                            {
                                var firstOption = selectedOptions.ElementAt(0);

                                // A single picked option that runs from Mar 03 at 22:00 to Mar 04
                                // at 02:00 ends on a later date, so the text becomes the start
                                // date, the start time and " - " plus the end time. An option
                                // ending on the same day shows only "MMM dd".
                                if (firstOption.EndDateTime!=null && firstOption.EndDateTime.Value.Date > firstOption.StartDateTime.Date)
                                {
                                    message = "The_date__has_been_closed".Localize(firstOption.StartDateTime
                                                                                      .ToString("MMM dd", CrossMultilingual.Current.CurrentCultureInfo) + " " +
                                                                                  firstOption.StartDateTime
                                                                                      .FormatTime() + " - " +
                                                                                  firstOption.EndDateTime?.FormatTime());
                                }
                                else
                                {
                                    message = "The_date__has_been_closed".Localize(firstOption.StartDateTime
                                                                                       .ToString("MMM dd", CrossMultilingual.Current.CurrentCultureInfo));       
                                }
                            }
                            else
                            {
                                // Used when no date or more than one date is picked.
                                message = "DataClosed".Localize();
                            }
                        }
                    }

                    Interaction.Raise(new InteractionMessageModel()
                    {
                        Type = InterActionMessageType.Info,
                        Message = message
                    });
            },HandleExceptionAsync);
        });


        protected virtual async Task<EventDetail> FinalizeEventAsync()
        {
            // Roster and Registration events each have their own finalize call. Every other type
            // falls through to FinalizeEvent. A null event returns null without any call.
            if (EventDetail == null)
            {
                return null;
            }
            
            if (EventDetail.EventType == EventType.Roster)
            {
                return await EventBL.FinalizeRosterEvent(EventDetail);
            }
            
            if (EventDetail.EventType == EventType.Registration)
            {
                return await EventBL.FinalizeRegistrationEvent(EventDetail);
            }

            return await EventBL.FinalizeEvent(EventDetail);
        }

        protected virtual IMvxCommand<EventDateModel> DateSelectionCommand => new MvxCommand<EventDateModel>(s =>
        {
            // Toggles the option and mirrors the state onto its action button.
            // UpdateNavigationButtons then recomputes the wizard buttons from the new selection.
            s.Picked = !s.Picked;
            s.ActionButtonSelected = s.Picked;
            UpdateNavigationButtons();
        });

        protected virtual IMvxCommand<EventLocationModel> LocationSelectionCommand => new MvxCommand<EventLocationModel>(s =>
        {
            s.Picked = !s.Picked;
            s.ActionButtonSelected = s.Picked;
            UpdateNavigationButtons();
        });

        public override IMvxCommand CloseCommand => new MvxCommand(() =>
        {
            // The opener gets the current, possibly unsaved EventDetail before the base close
            // runs.
            CloseCompletionSource?.TrySetResult(EventDetail);
            base.CloseCommand.Execute();
        });

        public IMvxCommand PreviousCommand => new MvxCommand(() =>
        {
            // Goes back without touching CloseCompletionSource, so an opener awaiting it keeps
            // waiting.
            base.CloseCommand.Execute();
        });

        /// <summary>
        /// It is set from outside. Every use is null-conditional, so leaving it unset is allowed.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
