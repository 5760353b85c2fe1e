namespace EvsaLix.UI.Templating
{
    /// <summary>
    /// Keys for templates used when an edit field is shown in, or selected through, a popup.
    /// </summary>
    public enum PopupTemplateKey
    {
        /// <summary>
        /// Template used when displaying an edit field within a popup.
        /// </summary>
        PopupTemplate,

        /// <summary>
        /// Template used by a ListBox edit field with a popup to select and edit an item.
        /// </summary>
        SelectionTemplate,
    }
}
