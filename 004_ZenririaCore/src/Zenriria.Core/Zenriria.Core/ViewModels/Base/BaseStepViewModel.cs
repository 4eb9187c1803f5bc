/*
 * Base view model for one wizard step. When the view is created, it asks the subclass for the step
 * position, the step total and the look and enablement of the left and right buttons. It then
 * publishes these as bindable properties. It also tracks direction of travel: each navigation call
 * here sets StepAction to Forward before delegating, and ViewAppearing turns a leftover Forward
 * into Back. Subclasses call UpdateNavigationButtons whenever their state changes the buttons.
 */
using System.Threading.Tasks;
using Zenriria.Core.Models.Wizard;
using Zenriria.Core.Services;
using Zenriria.Core.UI.Style.Button;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Zenriria.Core.ViewModels.Base
{
    public abstract class BaseStepViewModel : BaseViewModel
    {
        #region Members

        /// <summary>
        /// Direction flag: Forward once this step has navigated onward, Back once it has been shown
        /// again after that.
        /// </summary>
        private WizardAction _stepAction;

        private int _currentStepNumber;

        private int _totalStepNumber;

        private string _progressTxt;

        private bool _progressBarHidden;

        private WizardButtonType _rightButtonType;

        private bool _rightButtonEnabled;

        private WizardButtonType _leftButtonType;

        private bool _leftButtonEnabled;

        #endregion

        #region Public

        public WizardAction StepAction
        {
            get => _stepAction;
            set
            {
                _stepAction = value;
                RaisePropertyChanged(() => StepAction);
            }
        }

        public int CurrentStepNumber
        {
            get => _currentStepNumber;
            set
            {
                _currentStepNumber = value;
                RaisePropertyChanged(() => CurrentStepNumber);
            }
        }

        public int TotalStepNumber
        {
            get => _totalStepNumber;
            set
            {
                _totalStepNumber = value;
                RaisePropertyChanged(() => TotalStepNumber);
            }
        }

        public string ProgressTxt
        {
            get => _progressTxt;
            set
            {
                _progressTxt = value;
                // Raises change notification for every property, not only ProgressTxt, so all
                // bindings on this view model re-read their values.
                RaiseAllPropertiesChanged();
            }
        }

        public bool ProgressBarHidden
        {
            get => _progressBarHidden;
            set
            {
                _progressBarHidden = value;
                RaisePropertyChanged(() => ProgressBarHidden);
            }
        }

        /// <summary>
        /// Defaults to Next. Overrides are only reflected in RightButtonType after
        /// UpdateNavigationButtons runs.
        /// </summary>
        public virtual WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Next;
        }

        public virtual bool IsRightButtonEnabled()
        {
            return true;
        }

        /// <summary>
        /// Snapshot of GetRightButtonType, refreshed only by UpdateNavigationButtons. Views bind
        /// here rather than to the method.
        /// </summary>
        public WizardButtonType RightButtonType
        {
            get => _rightButtonType;
            protected set
            {
                _rightButtonType = value;
                RaisePropertyChanged(() => RightButtonType);
            }
        }

        public bool RightButtonEnabled
        {
            get => _rightButtonEnabled;
            protected set
            {
                _rightButtonEnabled = value;
                RaisePropertyChanged(() => RightButtonEnabled);
            }
        }

        /// <summary>
        /// Has no body in this class, so it stays null unless a subclass overrides it.
        /// </summary>
        public virtual IMvxCommand RightCommand { get; }

        public virtual WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Previous;
        }

        public virtual bool IsLeftButtonEnabled()
        {
            return true;
        }

        public WizardButtonType LeftButtonType
        {
            get => _leftButtonType;
            protected set
            {
                _leftButtonType = value;
                RaisePropertyChanged(() => LeftButtonType);
            }
        }

        public bool LeftButtonEnabled
        {
            get => _leftButtonEnabled;
            protected set
            {
                _leftButtonEnabled = value;
                RaisePropertyChanged(() => LeftButtonEnabled);
            }
        }

        public virtual IMvxCommand LeftCommand { get; }
        
        /// <summary>
        /// Both step counts are read only in ViewCreated. Later changes need CurrentStepNumber or
        /// TotalStepNumber to be set directly.
        /// </summary>
        protected abstract int GetCurrentStepNumber();

        protected abstract int GetTotalStepNumbers();

        #endregion

        #region Constructor

        protected BaseStepViewModel()
        {
        }

        #endregion

        public override void ViewCreated()
        {
            base.ViewCreated();

            TotalStepNumber = GetTotalStepNumbers();
            CurrentStepNumber = GetCurrentStepNumber();
            // Initial button state is computed here, after the base lifecycle call, so subclass
            // overrides can rely on what base.ViewCreated set up.
            UpdateNavigationButtons();
        }

        protected void UpdateNavigationButtons()
        {
            RightButtonType = GetRightButtonType();
            RightButtonEnabled = IsRightButtonEnabled();
            // Re-announces the command alongside its type and enabled flag, so a binding picks up
            // an override whose command depends on the same state.
            RaisePropertyChanged(() => RightCommand);

            LeftButtonType = GetLeftButtonType();
            LeftButtonEnabled = IsLeftButtonEnabled();
            RaisePropertyChanged(() => LeftCommand);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Example: step 2 navigates to step 3, so StepAction becomes Forward. The user
            // returns, step 2 appears again with Loaded set and Forward still stored, so the flag
            // becomes Back. On first appearance, or when not Loaded, the flag is left unchanged.
            if (Loaded && StepAction == WizardAction.Forward)
            {
                StepAction = WizardAction.Back;
            }
        }

        public override async Task NavigateAsync<TParameter>(System.Type viewModelType, TParameter param)
        {
            // The flag is set before awaiting the base call, so it is already Forward while the
            // next view model runs and when this view reappears.
            StepAction = WizardAction.Forward;
            await base.NavigateAsync(viewModelType, param);
        }

        public override async Task<TResult> NavigateAsync<TParameter, TResult>(System.Type viewModelType,
            TParameter param)
        {
            // Same forward marking for navigation that awaits a result from the target view model.
            StepAction = WizardAction.Forward;
            return await base.NavigateAsync<TParameter, TResult>(viewModelType, param);
        }

        public override async Task<TResult> NavigateAsync<TViewModel, TParameter, TResult>(TParameter param,
            IMvxBundle presentationBundle = null)
        {
            // Same forward marking for the typed overload. The presentation bundle is passed
            // through unchanged.
            StepAction = WizardAction.Forward;
            return await base.NavigateAsync<TViewModel, TParameter, TResult>(param, presentationBundle);
        }
    }
}
