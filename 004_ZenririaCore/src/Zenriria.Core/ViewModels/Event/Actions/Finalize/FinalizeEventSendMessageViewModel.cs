/*
 * Second and last wizard step, where the organizer writes an optional comment before finalizing.
 * Its right button runs the base Save command, and its left button goes back. FinalizeEventAsync
 * is overridden to send Message with a single finalize call instead of the base dispatch by event
 * type.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style.Button;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Actions.Finalize
{
    public class FinalizeEventSendMessageViewModel : FinalizeEventBaseViewModel
    {
        private string _message;
        private bool _getMessage;
        
        public FinalizeEventSendMessageViewModel(IEventBL eventBL, IAccountBL accountBL) : base(eventBL, accountBL)
        {
            // Progress bar is hidden for this step.
            ProgressBarHidden = true;
        }

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    IOSPosition = IOSPosition.Left,
                    Order = 0,
                    TranslationKey = "Cancel",
                    Command = CancelCommand
                }
            };
        }

        public override string GetTitle()
        {
            return "SetFinalDate".Localize();
        }
        
        public string PlaceholderText => "WhatDayComment".Localize();
        
        public string DoneLabel => "Done".Localize();
        
        public string Message
        {
            get => _message;
            // Raises no change notification; the value is only read when finalizing.
            set => _message = value;
        }
        
        public bool GetMessage
        {
            get => _getMessage;
            set
            {
                _getMessage = value;
                RaisePropertyChanged("GetMessage");
            }
        }
        
        public override void InitializeSections()
        {
        }

        public override WizardButtonType GetRightButtonType()
        {
            // Because this is Finalize and not UndoFinalize, the base Save command builds its
            // confirmation from the picked dates.
            return WizardButtonType.Finalize;
        }

        public override bool IsRightButtonEnabled()
        {
            return true;
        }

        /// <summary>
        /// Reuses the base Save flow, so result completion, closing, analytics and messaging all
        /// apply here.
        /// </summary>
        public override IMvxCommand RightCommand => SaveCommand;

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Previous;
        }

        public override bool IsLeftButtonEnabled()
        {
            return true;
        }

        /// <summary>
        /// Previous closes this step without completing CloseCompletionSource.
        /// </summary>
        public override IMvxCommand LeftCommand => PreviousCommand;

        public Color Color => "47d074".ToColor();
        
        protected override int GetCurrentStepNumber()
        {
            return 2;
        }

        protected override int GetTotalStepNumbers()
        {
            return 2;
        }

        protected override async Task<EventDetail> FinalizeEventAsync()
        {
            // GetMessage is set before the call starts, so it stays true even when finalizing
            // fails. The third argument is passed as false.
            GetMessage = true;
            return await EventBL.FinalizeSingleEvent(EventDetail, Message, false);
        }
        
    }
}
