/*
 * Holds the main screen's selected index and a command that opens the events, address book and
 * settings screens together. `ItemIndex` raises a change notification only when the value actually
 * changes. `ShowInitialViewModelsCommand` is built in the constructor and runs
 * `ShowInitialViewModelsAsync`.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenriria.Core.ViewModels.AddressBook;
using Zenriria.Core.ViewModels.Events;
using Zenriria.Core.ViewModels.Settings;
using MvvmCross.Commands;

namespace Zenriria.Core.ViewModels.Main
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel() =>
            ShowInitialViewModelsCommand = new MvxAsyncCommand(ShowInitialViewModelsAsync);

        public IMvxAsyncCommand ShowInitialViewModelsCommand { get; private set; }

        public IMvxAsyncCommand ShowTabsRootBCommand { get; private set; }

        private int _itemIndex;

        public int ItemIndex
        {
            get => _itemIndex;
            set
            {
                // Returning early on an equal value means a binding that writes back the same
                // index raises no redundant notification.
                if (_itemIndex == value)
                    return;
                _itemIndex = value;
                RaisePropertyChanged(() => ItemIndex);
            }
        }

        private async Task ShowInitialViewModelsAsync()
        {
            // All three navigations are started as the list is built, before anything is awaited,
            // so they run side by side and the command completes only once every one has finished.
            await Task.WhenAll(new List<Task>
            {
                NavigateAsync<EventsViewModel>(),
                NavigateAsync<AddressBookViewModel>(),
                NavigateAsync<SettingsViewModel>()
            });
        }
    }
}
