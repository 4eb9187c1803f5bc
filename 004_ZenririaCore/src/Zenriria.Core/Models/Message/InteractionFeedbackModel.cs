/*
 * Holds header, description and two button captions, plus an MvvmCross command, added to the base
 * InteractionModel.
 */
using MvvmCross.Commands;

namespace Zenriria.Core.Models.Message
{
    public class InteractionFeedbackModel : InteractionModel
    {
        public string HeaderText { get; set; }
        public string Description { get; set; }
        public string LeftButtonText { get; set; }
        public string RightButtonText { get; set; }
        /// <summary>
        /// An MvvmCross command, so a caller can check CanExecute before running Execute.
        /// </summary>
        public IMvxCommand Command { get; set; }
    }
}
