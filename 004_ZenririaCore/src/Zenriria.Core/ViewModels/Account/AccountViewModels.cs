// The sign-in and register screens that Home and the organizer screens open (missing from the first commit).
// PLACEHOLDERS: they hold what they are given; sign-in and registration over the planner API come with its
// client (issues 13-15).
using MvvmCross.ViewModels;
using Zenriria.Core.ViewModels.Account.Parameters;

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
        public string Email { get; set; }
        public string Name { get; set; }

        public void Prepare(RegisterParameter parameter)
        {
            Email = parameter?.Email;
            Name = parameter?.Name;
        }
    }
}

namespace Zenriria.Core.ViewModels.Account
{
    public class LoginViewModel : BaseViewModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
