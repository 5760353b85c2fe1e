namespace EvsaLix.UI.ViewModels;

/// <summary>
/// View model of the ribbon page header item that lets the user show or hide the page's
/// configurable groups; the item's template (ClientUITemplates.RibbonGroupVisibility) binds to the
/// ribbon page it sits on, so this view model holds no state of its own.
/// </summary>
public class RibbonGroupVisibilityViewModel : ViewModelBase
{
}
