/*
 * Replaces the inherited close action with a popup that asks the organizer to verify their email
 * before leaving. OrganizerEventViewModel's CloseBtnCommand runs CloseCommand for users with an
 * identifier, and also when they decline its account dialog, so both of those paths reach this
 * popup instead of a direct close. The popup's buttons lead to SignUpCommand, which opens
 * registration prefilled from the loaded event's organizer, or to GoToHomePageCommand, which
 * closes the view.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.ViewModels.Account;
using Zenriria.Core.ViewModels.Account.Parameters;
using Zenriria.Core.ViewModels.Event.Actions.Availability;
using Zenriria.Core.ViewModels.Events;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Models.Event.Detail;
using System.IO;
using System.Threading.Tasks;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.Models.Message.Info;
using MessageModel = Zenriria.Core.Models.Message.InteractionModel;

namespace Zenriria.Core.ViewModels.Event.Detail
{
    public class ModalOrganizerEventViewModel : OrganizerEventViewModel
    {
        public ModalOrganizerEventViewModel(
            IEventBL eventBL, 
            IUsageService usageService, 
            IAccountBL accountBL) : base(eventBL, usageService, accountBL)
        {
        }

        /// <summary>
        /// Each read builds a new MvxCommand. The popup's third button carries no Command, so
        /// choosing it triggers nothing in this class.
        /// </summary>
        public override IMvxCommand CloseCommand
        {
            get
            => new MvxCommand(() => 
                Interaction.Raise((MessageModel) new InteractionAlertModel
                {
                    Title = "GetAnOverview".Localize(),
                    Description = "VerifyToGetOverview".Localize(),
                    Type = InteractionAlertType.Popup,
                    Buttons = new System.Collections.Generic.List<InteractionButtonModel>()
                    {
                        new ()
                        {
                            Label = "VerifyEmail".Localize(),
                            Command = SignUpCommand
                        },
                        new ()
                        {
                            Label = "GoToHomePage".Localize(),
                            Command = GoToHomePageCommand
                        },
                        new ()
                        {
                            Type = Models.Message.InteractionButtonType.Destructive,
                            Label = "Cancel".Localize()
                        }
                    }
                }),
                null);
        }

        public IMvxCommand GoToHomePageCommand
        {
            get
            => new MvxCommand(async () =>
            {
                await CloseAsync();
            },
                null);
        }

        /// <summary>
        /// Register is handed to SyterelNotifyTask.Create together with HandleExceptionAsync. The
        /// result is stored in TaskNotifier rather than awaited here.
        /// </summary>
        public IMvxCommand SignUpCommand
        {
            get
            => new MvxCommand(async () =>
            {
                TaskNotifier = SyterelNotifyTask.Create(Register, HandleExceptionAsync);
            },
                null);
        }

        /// <summary>
        /// Opens registration with the organizer's email and name, each null when EventDetail or
        /// its Organizer is missing. The info message is raised only after the navigation task
        /// completes, and it is skipped if navigation throws.
        /// </summary>
        private async Task Register()
        {
            await NavigateAsync<RegisterViewModel, RegisterParameter>(new ()
            {
                Email = EventDetail?.Organizer?.Emailaddress,
                Name = EventDetail?.Organizer?.Name
            });

            Interaction.Raise((MessageModel) new InteractionMessageModel
            {
                Type = InterActionMessageType.Info,
                Message = ("Please_follow_the_link_in_the_email_to_confirm_your_registration_").Localize()
            });
        }
    }
}
