// Stand-in for MvvmCross's navigation service (MvvmCross can't be had here): builds view models through the
// IoC container, runs their lifecycle, keeps the stack of shown view models (there is no view layer: the host
// reads the stack), and completes a navigation's result when its view model closes (with default if none).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task Navigate(Type viewModelType, IMvxBundle presentationBundle = null);
        Task Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null);
        Task<TResult> Navigate<TParameter, TResult>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null);
        Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;
        Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>;
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult>;
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly List<IMvxViewModel> _stack = new List<IMvxViewModel>();
        private readonly Dictionary<Type, Func<MvxPresentationHint, Task<bool>>> _hintHandlers = new Dictionary<Type, Func<MvxPresentationHint, Task<bool>>>();

        /// <summary>The shown view models, the current one last.</summary>
        public IReadOnlyList<IMvxViewModel> Stack { get { lock (_stack) return _stack.ToList(); } }

        public IMvxViewModel Current { get { lock (_stack) return _stack.LastOrDefault(); } }

        /// <summary>A view model about to be shown: the host's stand-in of a view binds to it here.</summary>
        public event Action<IMvxViewModel> Showing;

        /// <summary>Whether the platform presents a view model as a root: showing it replaces the stack.</summary>
        public Func<IMvxViewModel, bool> IsRoot { get; set; }

        /// <summary>Failures of a view model's Initialize, which runs unobserved as in MvvmCross.</summary>
        public event Action<IMvxViewModel, Exception> InitializeFailed;

        public void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> handler) where THint : MvxPresentationHint =>
            _hintHandlers[typeof(THint)] = hint => handler((THint)hint);

        /// <summary>
        /// Every overload here ignores the presentation bundle, while MvvmCross hands it to the
        /// view presenter.
        /// </summary>
        public Task Navigate(Type viewModelType, IMvxBundle presentationBundle = null) => Show(viewModelType, null);

        public Task Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null) =>
            Show(viewModelType, vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));

        public Task<TResult> Navigate<TParameter, TResult>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null) =>
            ShowForResult<TResult>(viewModelType, vm => ((IMvxViewModel<TParameter>)vm).Prepare(param));

        public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel =>
            Navigate(typeof(TViewModel), presentationBundle);

        public Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter> =>
            Navigate(typeof(TViewModel), param, presentationBundle);

        public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult> =>
            Navigate<TParameter, TResult>(typeof(TViewModel), param, presentationBundle);

        /// <summary>
        /// This stub gives false when no handler is registered for the hint's type or a base type,
        /// while MvvmCross passes the hint to its view presenter.
        /// </summary>
        public async Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            for (var type = hint.GetType(); type != null; type = type.BaseType)
            {
                if (_hintHandlers.TryGetValue(type, out var handler))
                    return await handler(hint);
            }
            return false;
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            IMvxViewModel uncovered;
            lock (_stack)
            {
                var onTop = _stack.LastOrDefault() == viewModel;
                if (!_stack.Remove(viewModel))
                    return Task.FromResult(false);
                // only the screen that comes back on top appears again
                uncovered = onTop ? _stack.LastOrDefault() : null;
            }
            viewModel.ViewDisappearing();
            viewModel.ViewDisappeared();
            Destroy(viewModel);
            if (uncovered != null)
            {
                uncovered.ViewAppearing();
                uncovered.ViewAppeared();
            }
            return Task.FromResult(true);
        }

        private static void Destroy(IMvxViewModel viewModel)
        {
            viewModel.ViewDestroy(true);
            if (viewModel.GetType().GetProperty("CloseCompletionSource")?.GetValue(viewModel) is TaskCompletionSource<object> tcs)
                tcs.TrySetResult(null);
        }

        private async Task<TResult> ShowForResult<TResult>(Type viewModelType, Action<IMvxViewModel> prepare)
        {
            var tcs = new TaskCompletionSource<object>();
            await Show(viewModelType, vm =>
            {
                ((IMvxViewModelResult<TResult>)vm).CloseCompletionSource = tcs;
                prepare(vm);
            });
            try
            {
                return await tcs.Task is TResult result ? result : default;
            }
            catch (TaskCanceledException)
            {
                return default;
            }
        }

        private Task Show(Type viewModelType, Action<IMvxViewModel> prepare)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            prepare?.Invoke(viewModel);
            viewModel.Prepare();
            var initialize = viewModel.Initialize();
            initialize.ContinueWith(t => InitializeFailed?.Invoke(viewModel, t.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
            viewModel.Start();
            IMvxViewModel covered;
            List<IMvxViewModel> replaced;
            lock (_stack)
            {
                covered = _stack.LastOrDefault();
                replaced = IsRoot?.Invoke(viewModel) == true ? Enumerable.Reverse(_stack).ToList() : new List<IMvxViewModel>();
                _stack.RemoveAll(replaced.Contains);
                _stack.Add(viewModel);
            }
            if (covered != null)
            {
                covered.ViewDisappearing();
                covered.ViewDisappeared();
            }
            replaced.ForEach(Destroy);
            Showing?.Invoke(viewModel);
            viewModel.ViewCreated();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
            return Task.CompletedTask;
        }
    }
}
