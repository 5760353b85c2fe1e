namespace EvsaLix.UI.Views;

/// <summary>
/// Describes the Tooltip Builder
/// </summary>
public interface IToolTipBuilder
{
    /// <summary>
    /// Builds a ContextualToolTip
    /// </summary>
    ContextualToolTip Build(String key, String scenario);
}
