namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a window attachment
/// </summary>
public interface IWindowAttachment
{
    /// <summary>
    /// Attaches to a Window
    /// </summary>
    void AttachToWindow(IShell shell);
}
