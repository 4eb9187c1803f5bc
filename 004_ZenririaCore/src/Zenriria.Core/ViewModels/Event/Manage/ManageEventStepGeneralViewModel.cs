/*
 * Backs the wizard step where the user sets an event's title, description, type and formal flag.
 * Most properties read and write straight through to the shared EventDetail and raise change
 * notifications for binding. Initialize runs the base setup, logs an analytics event, then hands
 * InitializeAsync to a notify task. InitializeAsync builds the radio options, loads the category's
 * subcategories as title suggestions and re-applies the stored title, description and type. Type
 * radios send their item through EventTypeSelectedCommand to SetEventType, and IsStepValid blocks
 * advancing while the title is blank.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Components.Radio;
using Zenriria.Core.UI.Keyboard;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Enums;
using Shared.Models.Event.Category;

namespace Zenriria.Core.ViewModels.Event.Manage
{
	public class ManageEventStepGeneralViewModel : BaseManageEventStepViewModel
	{
		private readonly IEventCategoryBL _eventCategoryBL;

		private bool _showRedBorder;

		private bool _plusUser;

		private bool _showTitles;

		private IEnumerable<EventCategoryTitle> _tags;

		private RadioItem _appointment;

		private RadioItem _roster;

		private RadioItem _rsvp;

		private RadioItem _subscription;

		private RadioItem _formalAppointment;

		public ManageEventStepGeneralViewModel
			(IEventBL eventBL, 
			IUsageService usageService,
			IAccountBL accountBL, 
			IEventCategoryBL eventCategoryBL,
			ILocalSettingsService settingsService
		): base(eventBL, usageService, accountBL, settingsService)
		{
			_eventCategoryBL = eventCategoryBL;
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			
			Analyticsservice.LogEvent("create_event_about", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
			TaskNotifier = NaltaNotifyTask.Create(InitializeAsync, HandleExceptionAsync);
		}

		protected override int GetCurrentStepNumber()
        {
			return 2;
        }

		protected override Type GetNextViewController()
        {
            return typeof(ManageEventStepDateViewModel);
        }

		protected override string GetStepTitleLabel()
        {
			return "EventWhatIsTheTitle".Localize();
		}

		protected override string GetStepSubTitleLabel()
        {
			return "TypeOrSelectSuggestion".Localize();
		}

        /// <summary>
        /// Only the title is checked, and whitespace-only text counts as blank. On failure an error
        /// interaction is raised for the "title" field and the red border is switched on.
        /// </summary>
        protected override bool IsStepValid()
        {
			if
				(string.IsNullOrWhiteSpace(EventDetail.Title))
            {
                Interaction.Raise(new InteractionMessageModel { Message = "EventTitleRequiredEmpty", Field = "title", Type = InterActionMessageType.Error });
				ShowRedBorder = true;
                return false;
            }

            return true;
        }

        public bool ShowRedBorder
        {
            get => _showRedBorder;
            set
            {
                _showRedBorder = value;
                RaisePropertyChanged(() => ShowRedBorder);
            }
        }

        public string ReadyLabel
        {
            get => "Ready";
        }

		public KeyboardType KeyboardTypeEmail
        {
            get => KeyboardType.NumberPad;
        }

		public bool ShowCollapseImage
        {
			get => false;
        }

		public bool PlusUser
		{
			get => _plusUser;
			set
			{
				_plusUser = value;
				RaisePropertyChanged(() => PlusUser);
			}
		}

		public bool ShowTitles
		{
			get => _showTitles;
			set
			{
				_showTitles = value;
				RaisePropertyChanged(() => ShowTitles);
			}
		}

		/// <summary>
		/// When the value moves between empty and non-empty (for example "" to "A", or "A" to ""),
		/// the title is written first so GetMenuItems sees the new value before the menu is
		/// rebuilt. Going from "A" to "AB" skips the rebuild.
		/// </summary>
		public string Title
		{
			get => EventDetail.Title;
			set
			{
				if (string.IsNullOrEmpty(EventDetail.Title) != string.IsNullOrEmpty(value))
				{
					EventDetail.Title = value;
					MenuItems = this.GetMenuItems();
				}
				// Only null turns the border on, so assigning an empty string clears it.
				ShowRedBorder = value == null;

				EventDetail.Title = value;

				//Show all tags when there is no input
				ShowTitles = string.IsNullOrEmpty(value);

				RaisePropertyChanged(() => Title);
			}
		}

		public IEnumerable<EventCategoryTitle> Tags
		{
			get => _tags;
			set
			{
				_tags = value;
				RaisePropertyChanged(() => Tags);
			}
		}

		public string Description
		{
			get => EventDetail.Description;
			set
			{
				EventDetail.Description = value;
				RaisePropertyChanged(() => Description);
			}
		}

		public int? MaxPerDate
		{
			get => EventDetail.MaxPerDate;
			set
			{
				EventDetail.MaxPerDate = value;
				RaisePropertyChanged(() => MaxPerDate);
			}
		}

		public int? MaxPerParticipant
		{
			get => EventDetail.MaxPerParticipant;
			set
			{
				EventDetail.MaxPerParticipant = value;
				RaisePropertyChanged(() => MaxPerParticipant);
			}
		}

		public RadioItem Appointment
		{
			get => _appointment;
			set
			{
				_appointment = value;
				RaisePropertyChanged(() => Appointment);
			}
		}

		public RadioItem Roster
		{
			get => _roster;
			set
			{
				_roster = value;
				RaisePropertyChanged(() => Roster);
			}
		}

		public RadioItem Rsvp
		{
			get => _rsvp;
			set
			{
				_rsvp = value;
				RaisePropertyChanged(() => Rsvp);
			}
		}

		public RadioItem Subscription
		{
			get => _subscription;
			set
			{
				_subscription = value;
				RaisePropertyChanged(() => Subscription);
			}
		}

		public RadioItem FormalAppointment
		{
			get => _formalAppointment;
			set
			{
				_formalAppointment = value;
				RaisePropertyChanged(() => FormalAppointment);
			}
		}

		/// <summary>
		/// The command properties are expression-bodied, so each read creates a new MvxCommand. The
		/// radio items keep whichever instance was read when they were built.
		/// </summary>
		public IMvxCommand<RadioItem> EventFormalCommand => new MvxCommand<RadioItem>(s =>
		{
			// The argument is ignored; the radio's state is flipped and the same value is written
			// to both EventDetail.Formal and the radio. FormalAppointment is created in
			// InitializeAsync.
			EventDetail.Formal = FormalAppointment.Selected = !FormalAppointment.Selected;
		});

		public IMvxCommand<RadioItem> EventTypeSelectedCommand => new MvxCommand<RadioItem>(s =>
		{
		    // The radio's MetaData holds the EventType it was built with, and it is converted back
		    // here.
		    SetEventType(s.MetaData.ToEnum<EventType>());
		});

		public IMvxCommand<EventCategoryTitle> TitleSelectedCommand => new MvxCommand<EventCategoryTitle>(s =>
        {
			// Goes through the Title setter so the menu items, border and suggestion visibility
			// update exactly as when typing.
			Title = s.Label;
        });

		/// <summary>
		/// While creating, all four options are built. While editing, only the current type's group
		/// is built: Appointment, Roster and RSVP together, or Subscription alone. For example,
		/// editing a Roster event builds three items and leaves Subscription null.
		/// </summary>
		private void SetEventTypeOptions()
		{
			if (EventDetail.IsCreating
				 || EventDetail.EventType == EventType.Appointment
				 || EventDetail.EventType == EventType.Roster
                || EventDetail.EventType == EventType.RSVP)
			{
				Appointment = new RadioItem
				{
					Id = "appointment",
					Selected = EventDetail.EventType == EventType.Appointment, 
					TitleLabel = GetTranslation("Single_event"),
					DescriptionLabel = GetTranslation("TypeSingleEventDescription"),
					MetaData = EventType.Appointment,
					SelectViewCommand = EventTypeSelectedCommand
				};

				Roster = new RadioItem
				{
					Id = "roster",
					Selected = EventDetail.EventType == EventType.Roster,
					TitleLabel = GetTranslation("Roster"),
					DescriptionLabel = GetTranslation("You_assign_one_or_more_participants_per_date"),
					MetaData = EventType.Roster,
					SelectViewCommand = EventTypeSelectedCommand
				};

                Rsvp = new RadioItem
                {
                    Id = "rsvp",
                    Selected = EventDetail.EventType == EventType.RSVP,
                    TitleLabel = GetTranslation("RSVP"),
                    DescriptionLabel = GetTranslation("TypeRSVPDescription"),
                    MetaData = EventType.RSVP,
                    SelectViewCommand = EventTypeSelectedCommand
                };
			}
			
			if (EventDetail.IsCreating || EventDetail.EventType == EventType.Subscription)
			{				 
				Subscription = new RadioItem
				{
					Id = "subscription",
					Selected = EventDetail.EventType == EventType.Subscription,
					TitleLabel = GetTranslation("Registration"),
					DescriptionLabel = GetTranslation("You_determine__and_limit__the_attendance_and_do_not_pick_a_date"),
					MetaData = EventType.Subscription,
					SelectViewCommand = EventTypeSelectedCommand
				};
			}
        }

		public void SetEventType(EventType type)
        {
            // Checking Appointment alone is enough here because Roster and Rsvp are always built
            // in the same block.
            if(Appointment != null) Appointment.Selected = Roster.Selected = Rsvp.Selected = false;
			if (Subscription != null) Subscription.Selected = false;
            
			EventDetail.EventType = type;

			// Only the four listed types select a radio. Any other value leaves every option
			// cleared while EventDetail still stores it.
			switch (type)
			{
				case EventType.Appointment:
					Appointment.Selected = true;
					break;
				case EventType.Roster:
					Roster.Selected = true;
					break;
				case EventType.Subscription:
					Subscription.Selected = true;
					break;
				case EventType.RSVP:
					Rsvp.Selected = true;
					break;
			}
		}

		public string OptionsLabel => "Options".Localize();

		public string DoneLabel => "Done".Localize();

		public string TitleLabel => "title".Localize();

		public string AddDescriptionLabel => "AddDescription".Localize();

		public string EventTypeLabel => "Event_type".Localize();

		public string SubscriptionEventInputLabel => "TypeRegistrationTitle".Localize();

		public string SubscriptionEventPerDateLabel => "MaxDate".Localize();

		public string SubscriptionEventPerParticipantLabel => "PerParticipant".Localize();

		async Task InitializeAsync()
		{
			SetEventTypeOptions();

			FormalAppointment = new RadioItem
			{
				Id = "formalappointment",
				Selected = EventDetail.Formal ?? false,
				TitleLabel = GetTranslation("FormalEvent"),
				DescriptionLabel = GetTranslation("FormalEventDescription"),
				SelectViewCommand = EventFormalCommand
			};

			await _accountBL.GetUser();		
			PlusUser = false;

			// If no category is found, Tags becomes null and no suggestions are offered.
			var eventCategory = await _eventCategoryBL.GetCategoryById(EventDetail.CategoryId);
			Tags = eventCategory?.Subcategories;

			// Re-assigning the stored title runs the setter's border and ShowTitles logic. Its
			// empty/non-empty state does not change, so the menu is not rebuilt.
			Title = EventDetail.Title;
			ShowTitles = string.IsNullOrEmpty(Title);

			Description = EventDetail.Description;

			// This runs after SetEventTypeOptions so that the stored type's radio already exists
			// when it is selected.
			SetEventType(EventDetail.EventType);
		}
	}
}
