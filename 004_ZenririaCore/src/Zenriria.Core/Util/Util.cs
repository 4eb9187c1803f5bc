// The core's presentation hints, plain command and brand colours (missing from the first commit).
using System;
using MvvmCross.ViewModels;

namespace Zenriria.Core.Util.Presentation
{
    /// <summary>Close the view models shown as one stack (a wizard) at once.</summary>
    public class CloseStackPresentationHint : MvxPresentationHint
    {
    }

    /// <summary>Android: close the current fragment (a wizard step) and go back to the one below.</summary>
    public class AndroidCloseFragmentPresentationHint : MvxPresentationHint
    {
    }
}

namespace Zenriria.Core.Util.Navigation
{
    public interface ICommand : System.Windows.Input.ICommand
    {
        void Execute();
    }

    public class Command : ICommand
    {
        private readonly Action _execute;

        public Command(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();

        public void Execute() => _execute();
    }
}

namespace Zenriria.Core.UI.Color
{
    public static class HexColors
    {
        public static class Brand
        {
            public const string Primary = "179fe8";
            public const string Secondary = "47d074";
        }
    }
}
