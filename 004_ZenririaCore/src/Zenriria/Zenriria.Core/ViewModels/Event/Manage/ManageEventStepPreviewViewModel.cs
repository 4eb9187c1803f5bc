/*
 * Backs the cover-picture step of the event wizard. It loads the covers offered for the event
 * being edited, shows them as selectable models and writes the chosen cover back into the shared
 * EventDetail. Initialize starts the load in the background. The Covers setter then picks a
 * default, builds the selection list and raises the derived properties. SelectedCover and
 * CoverSelectedCommand keep EventDetail.EventCover, EventDetail.ImageKey and each model's Selected
 * flag in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Style.Button;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Event.Cover;
using Shared.Models.Event.Detail;
using MvvmCross;
using MvvmCross.Commands;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class ManageEventStepPreviewViewModel : BaseManageEventStepViewModel
    {
        private readonly IEventCoverBL _eventCoverBL;
        private IEnumerable<EventCover> _covers;
        private ObservableCollection<EventSelectCoverModel> _eventSelectCoverModels;

        public ManageEventStepPreviewViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL, IEventCoverBL eventCoverBL, ILocalSettingsService settingsService)
            : base(eventBL, usageService, accountBL, settingsService)
        {
            _eventCoverBL = eventCoverBL;
        }

        /// <summary>
        /// Runs the base initialisation first, so EventDetail is available before the cover load
        /// captures it. If the load fails, it waits one second before passing the exception to the
        /// shared handler.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            Analyticsservice.LogEvent("create_event_cover_photo", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
            
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                Covers = await _eventCoverBL.GetCovers(EventDetail);
            }, async (exception) =>
            {
                await Task.Delay(1000);
                HandleExceptionAsync(exception);
            });
        }

        protected override int GetCurrentStepNumber()
        {
            return 7;
        }

        protected override bool IsStepValid()
        {
            return true;
        }

        protected override string GetStepTitleLabel()
        {
            return GetTranslation("CreateEventCoverPictureTitleFormal");
        }

        protected override string GetStepSubTitleLabel()
        {
            return GetTranslation("CreateEventCoverPictureTextApp");
        }
        
        /// <summary>
        /// Save is offered while the event is a concept or is being created; an existing event, or
        /// no event at all, gets Next.
        /// </summary>
        public override WizardButtonType GetRightButtonType()
        {
            if (EventDetail == null || (!EventDetail.IsConcept && !EventDetail.IsCreating)) return WizardButtonType.Next;
            return WizardButtonType.Save;
        }

        protected override Type GetNextViewController()
        {
            return typeof(ManageEventStepParticipantsViewModel);
        }

        public string TitleLabel
        {
            get
            {
                return EventDetail.Title;
            }
        }

        public string OrganizeByLabel
        {
            get
            {
                return "OrganisedBy".Localize(EventDetail.Organizer.Name);
            }
        }
        
        public bool Mask
        {
            get
            {
                return EventDetail != null && EventDetail.EventCover != null && EventDetail.EventCover.Mask;
            }
        }
        
        /// <summary>
        /// Setting the list may also choose a default. Only when the event has neither an image key
        /// nor a cover does it take the first cover, or null for an empty list. The models are
        /// built after that choice, so the default comes out Selected. A null list leaves the old
        /// models as they were.
        /// </summary>
        public IEnumerable<EventCover> Covers
        {
            get => _covers;
            set
            {
                _covers = value;
                if(string.IsNullOrEmpty(EventDetail.ImageKey) && EventDetail.EventCover == null) SelectedCover = _covers?.FirstOrDefault();

                if(_covers != null)
                {
                    EventSelectCoverModels = new ObservableCollection<EventSelectCoverModel>(_covers?.Select(cover => new EventSelectCoverModel(cover, cover.Key == SelectedCover?.Key)).ToList());
                    RaisePropertyChanged(() => EventSelectedCoverModel);
                    RaisePropertyChanged(() => EventSelectedCoverModelIndex);
                }
            }
        }

        public ObservableCollection<EventSelectCoverModel> EventSelectCoverModels
        {
            get => _eventSelectCoverModels;
            set
            {
                _eventSelectCoverModels = value;
                RaisePropertyChanged("EventSelectCoverModels");
            }
        }

        /// <summary>
        /// Both are matched to SelectedCover by key, not by reference, so they still resolve after
        /// the models are rebuilt.
        /// </summary>
        public EventSelectCoverModel EventSelectedCoverModel => EventSelectCoverModels?.FirstOrDefault(coverModel => coverModel.Model.Key == SelectedCover?.Key);
        public int? EventSelectedCoverModelIndex => EventSelectCoverModels?.FindIndex(it => it.Model.Key == EventSelectedCoverModel?.Model?.Key);

        /// <summary>
        /// Writes straight into EventDetail, so the choice travels with the event. A non-null cover
        /// also copies its key into ImageKey, which keeps the Covers setter from replacing the
        /// choice on a later load. Setting null clears the cover but leaves ImageKey and raises no
        /// change.
        /// </summary>
        public EventCover SelectedCover
        {
            get => EventDetail.EventCover;
            set
            {
                EventDetail.EventCover = value;

                if(EventDetail.EventCover != null)
                {
                    EventDetail.ImageKey = EventDetail.EventCover.Key;
                    RaisePropertyChanged(() => EventSelectedCoverModel);
                    RaisePropertyChanged(() => EventSelectedCoverModelIndex);
                    RaisePropertyChanged(() => SelectedCover);
                }
            }
        }

        /// <summary>
        /// Each read returns a new command. It marks only the tapped model as selected by comparing
        /// keys, then goes through SelectedCover so EventDetail and the derived properties follow.
        /// </summary>
        public IMvxCommand<EventSelectCoverModel> CoverSelectedCommand 
        {
            get 
            {
                return new MvxCommand<EventSelectCoverModel>(s =>
                {
                    EventSelectCoverModels.ForEach(x => x.Selected = x.Model.Key == s.Model.Key);
                    SelectedCover = s.Model;
                });
            }
        }
    }
}
