namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a task being run on a UI
/// </summary>
public interface IUITask
{
    /// <summary>
    /// Runs the UI task
    /// </summary>
    void Run();
}
