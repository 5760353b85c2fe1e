namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a suspendable element on screen.  Useful when having a large amount of data that
/// will update (adding or removing data) and produce a lot of flickering to allow collection changes/etc.
/// </summary>
public interface ISuspendableView
{
    /// <summary>
    /// Suspends layout for the control.
    /// </summary>
    void SuspendLayout();

    /// <summary>
    /// Resumes layout for the control.
    /// </summary>
    void ResumeLayout();
}
