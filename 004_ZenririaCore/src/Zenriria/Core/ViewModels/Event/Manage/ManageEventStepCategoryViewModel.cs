/*
 * A wizard step for choosing an event's category. Initialize logs an analytics event, then loads
 * the categories asynchronously into CategoryModels, wrapping each one together with the current
 * EventDetail. Picking a category writes it to EventDetail and runs NextCommand, which leads to
 * the general step. The step only validates when EventDetail.Category is not blank.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Components.Radio;
using Zenriria.Core.UI.Components.ShowEvents;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.UI.Style.Icon;
using Zenriria.Core.ViewModels.Base;
using Zenriria.Core.ViewModels.Event.Detail;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Enums;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class ManageEventStepCategoryViewModel : BaseManageEventStepViewModel
    {
        /// <summary>
        /// Supplies the category list that Initialize loads.
        /// </summary>
        private readonly IEventCategoryBL _eventCategoryBL;

        /// <summary>
        /// Stays null until the load task in Initialize finishes and assigns it.
        /// </summary>
        private IEnumerable<EventCategoryModel> _categoryModels;

        public ManageEventStepCategoryViewModel(IEventBL eventBL,
                                                IUsageService usageService,
                                                IAccountBL accountBL,
                                                IEventCategoryBL eventCategoryBL,
                                                ILocalSettingsService settingsService) : base(eventBL, usageService, accountBL, settingsService)
        {
            _eventCategoryBL = eventCategoryBL;
        }

        public override async Task Initialize()
        {
            // Records whether the account has an identifier, passed as the bool's string form,
            // "True" or "False".
            Analyticsservice.LogEvent("create_event_category", "IsLoggedIn", _accountBL.HasIdentifier().ToString());

            // The load runs through the notifier. The second delegate is the failure path.
            TaskNotifier = SyterelNotifyTask.Create(
                    async () =>
                    {
                        // Each category is wrapped with the same EventDetail instance. Assigning
                        // through the property raises the change notification for bound lists.
                        CategoryModels = (await _eventCategoryBL.GetCategories()).Select(x => new EventCategoryModel(EventDetail, x));
                    },
                    async (exception) =>
                    {
                        // On failure the step waits one second before passing the exception on.
                        // HandleExceptionAsync is not awaited here.
                        await Task.Delay(1000);
                        HandleExceptionAsync(exception);
                    });
        }

        public IEnumerable<EventCategoryModel> CategoryModels
        {
            get
            {
                return _categoryModels;
            }
            set
            {
                _categoryModels = value;
                RaisePropertyChanged(() => CategoryModels);
            }
        }


        /// <summary>
        /// Because this is expression-bodied, each read of the property builds a new command.
        /// </summary>
        public IMvxCommand<EventCategoryModel> CategorySelectedCommand => new MvxCommand<EventCategoryModel>(s =>
        {
            // The category is stored before NextCommand runs, so the step moves on with the choice
            // already set.
            EventDetail.SetCategory(s.EventCategory);
            NextCommand.Execute();

            // Notifies both properties after the category changes, so the list and the right
            // button are re-read.
            RaisePropertyChanged(() => CategoryModels);
            RaisePropertyChanged(() => RightButtonEnabled);
        });

        #region Abstract Functions

        protected override string GetStepTitleLabel()
        {
            return GetTranslation("WhatDoWantToPlan");
        }

        protected override string GetStepSubTitleLabel()
        {
            return GetTranslation("ChooseCategory");
        }

        /// <summary>
        /// Marks this as step 1 in the wizard's numbering.
        /// </summary>
        protected override int GetCurrentStepNumber() { return 1; }

        #endregion

        #region Override Functions

        protected override Type GetNextViewController()
        {
            return typeof(ManageEventStepGeneralViewModel);
        }

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Cancel;
        }

        protected override bool IsStepValid()
        {
            // A null, empty or whitespace category fails the step. The user is sent the
            // "ChooseCategory" error message.
            if (string.IsNullOrWhiteSpace(EventDetail.Category))
            {
                Interaction.Raise(new InteractionMessageModel
                {
                    Message = "ChooseCategory",
                    Type = InterActionMessageType.Error
                });
                return false;
            }

            return true;
        }
        #endregion
    }
}
