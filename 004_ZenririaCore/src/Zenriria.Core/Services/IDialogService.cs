/*
 * Contract for dialogs: calendar prompts with delete and copy callbacks, plain alerts, alerts with
 * a follow-up Action, and yes/no prompts that take either an Action<bool> or a plain Action.
 */
namespace Zenriria.Core.Services {
    using System;
    using Shared.Models.Event.Date;

    public interface IDialogService {
        void ReviewDialog();

        void AlertCalendarAllDay(Models.View.Agenda.CalendarDay calendarDay, Action<EventDate> deleteAction, Action<EventDate> copyAction);
        void AlertCalendar(EventDate eventDate, Action deleteAction, Action copyAction);

        void Alert(string message, string buttonText = null);
        /// <summary>
        /// A two-string call such as Alert(x, y) binds to the message-and-buttonText overload,
        /// because C# prefers the overload with no defaults filled in; pass a third argument to
        /// reach this one.
        /// </summary>
        void Alert(string title, string message, string buttonText = null);

        void Alert(string message, Action action, string buttonText = null);
        void Alert(string title, string message, Action action, string buttonText = null);

        void Alert(string message, string yesButton, string noButton, Action<bool> action);
        void Alert(string title, string message, string yesButton, string noButton, Action<bool> action);

        void Alert(string message, string yesButton, string noButton, Action action);
        void Alert(string title, string message, string yesButton, string noButton, Action action);

        void AlertFromTabViewController(string title, string message, string yesButton, string noButton, Action<bool> action);
    }
}
