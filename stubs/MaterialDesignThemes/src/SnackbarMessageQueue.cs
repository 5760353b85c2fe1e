// Stand-in for the MaterialDesignThemes library (MaterialDesignThemes.Wpf): only the snackbar
// message queue members that the EvsaLix view models call. No snackbar shows here, so messages are
// dropped.
namespace MaterialDesignThemes.Wpf
{
    public class SnackbarMessageQueue : IDisposable
    {
        public void Enqueue(object content)
        {
        }

        public void Enqueue(object content, object actionContent, Action actionHandler)
        {
        }

        public void Dispose()
        {
        }
    }
}
