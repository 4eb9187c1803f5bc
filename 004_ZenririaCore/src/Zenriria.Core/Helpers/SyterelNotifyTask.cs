// The core's task notifier (missing from the first commit): runs a task, hands its exception to a handler,
// then runs an optional finally action, and tells bindings when it completes.
global using Zenriria.Core.Helpers.Task;
using System;
using System.ComponentModel;

namespace Zenriria.Core.Helpers.Task
{
    using Task = System.Threading.Tasks.Task;

    public class SyterelNotifyTask : INotifyPropertyChanged
    {
        protected SyterelNotifyTask(Task task, Action<Exception> onException, Action onFinally)
        {
            Task = task;
            WatchAsync(task, onException, onFinally);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Task Task { get; }

        public bool IsCompleted => Task.IsCompleted;

        public static SyterelNotifyTask Create(Task task, Action<Exception> onException, Action onFinally = null) =>
            new SyterelNotifyTask(task, onException, onFinally);

        public static SyterelNotifyTask Create(Func<Task> function, Action<Exception> onException, Action onFinally = null)
        {
            Task task;
            try
            {
                task = function();
            }
            catch (Exception e)
            {
                task = Task.FromException(e);
            }
            return Create(task, onException, onFinally);
        }

        private async Task WatchAsync(Task task, Action<Exception> onException, Action onFinally)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                onException?.Invoke(e);
            }
            finally
            {
                onFinally?.Invoke();
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }

    // the name one view model of another version uses for the same notifier
    public class NaltaNotifyTask : SyterelNotifyTask
    {
        private NaltaNotifyTask(Task task, Action<Exception> onException, Action onFinally) : base(task, onException, onFinally)
        {
        }
    }
}
