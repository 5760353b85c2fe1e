using EvsaLix.UI.ViewModels;

namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// An input control to an edit field on a view.
    /// </summary>
    public interface IEditField
    {
        void Focus();

        void LoseFocus();

        /// <summary>
        /// Pushes the field's value back to its bound source; SyncToTarget refreshes the field from
        /// that source.
        /// </summary>
        void SyncToSource();

        void SyncToTarget();
    }
}
