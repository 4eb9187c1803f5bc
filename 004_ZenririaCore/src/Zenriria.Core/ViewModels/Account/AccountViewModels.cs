// The sign-in and register screens that Home and the organizer screens open (missing from the first commit),
// written from their callers: sign-in with email and password opens Main; registering sends the confirmation
// mail, and the session opens once its link is followed (Home brings a pending registration back here).
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Login;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.ViewModels.Account.Parameters;
using Zenriria.Core.ViewModels.Main;

namespace Zenriria.Core.ViewModels.Account.Parameters
{
    public class RegisterParameter
    {
        public string Email { get; set; }
        public string Name { get; set; }
    }
}

namespace Zenriria.Core.ViewModels.Account
{
    public class RegisterViewModel : BaseViewModel, IMvxViewModel<RegisterParameter>
    {
        private readonly IAccountBL _accountBL;

        public RegisterViewModel(IAccountBL accountBL)
        {
            _accountBL = accountBL;
        }

        public string Email { get; set; }
        public string Name { get; set; }

        public void Prepare(RegisterParameter parameter)
        {
            Email = parameter?.Email;
            Name = parameter?.Name;
        }

        public IMvxCommand RegisterCommand => new MvxCommand(() => TaskNotifier = SyterelNotifyTask.Create(async () =>
        {
            await _accountBL.Register(Name, Email);
            Interaction.Raise(new InteractionMessageModel
            {
                Type = InterActionMessageType.Info,
                Message = "An_email_has_been_sent_to__".Localize(Email) + " " + "Please_follow_the_link_in_the_email_to_confirm_your_registration_".Localize()
            });
        }, HandleExceptionAsync));
    }
}

namespace Zenriria.Core.ViewModels.Account
{
    public class LoginViewModel : BaseViewModel
    {
        private readonly IAccountBL _accountBL;

        public LoginViewModel(IAccountBL accountBL)
        {
            _accountBL = accountBL;
        }

        public string Email { get; set; }
        public string Password { get; set; }

        public IMvxCommand LoginCommand => new MvxCommand(() => TaskNotifier = SyterelNotifyTask.Create(async () =>
        {
            await _accountBL.Login(Email, Password);
            Interaction.Raise(new InteractionNotificationTokenModel());
            await NavigateAsync<MainViewModel>();
        }, HandleExceptionAsync));
    }
}
