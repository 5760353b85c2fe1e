// Stand-in for the MaterialDesignThemes library (MaterialDesignThemes.Wpf): only the snackbar
// message queue members that the EvsaLix view models call. Messages wait in order for a snackbar.
using System.Collections.Concurrent;

namespace MaterialDesignThemes.Wpf
{
    public class SnackbarMessageQueue : IDisposable
    {
        private readonly ConcurrentQueue<(object Content, object ActionContent, Action ActionHandler)> _pending = new();

        public void Enqueue(object content) => Enqueue(content, null, null);

        public void Enqueue(object content, object actionContent, Action actionHandler) =>
            _pending.Enqueue((content, actionContent, actionHandler));

        public void Dispose()
        {
            while (_pending.TryDequeue(out _))
            {
            }
        }
    }
}
