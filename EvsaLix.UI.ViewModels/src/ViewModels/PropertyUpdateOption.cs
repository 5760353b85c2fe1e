namespace EvsaLix.UI.ViewModels;

/// <summary>
/// What a property update does besides setting the value and raising the change.
/// </summary>
public enum PropertyUpdateOption
{
    UpdateOnly,
    Coerce,
    Validate,
    ValidateAndCoerce
}
