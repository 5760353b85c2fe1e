namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Interface is for Views that can be in control Ribbon of ribbon and wants
    /// to have control over trigger ribbon events. As an example ribbon
    /// defines short cuts based on code, if a view has a text editor or wants
    /// to intercept the events, it needs to set focus this interface will help
    /// in that. This will also help the view in keyTips like "O, T, C, C
    /// </summary>
    public interface IRibbonHostable
    {
        /// <summary>
        /// The ribbon reads this before passing on key tip events.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Method is called by the Ribbon the moment when user presses alt+T.
        /// This will help view to set Focus specifically when view is accepting
        /// text input / Number input etc.
        /// Views should return true if they consume the event and don't need
        /// the wrapper UI (ribbon/backstage) to raise a KeyTip.
        /// </summary>
        /// <returns></returns>
        bool SetFocus();

        /// <summary>
        /// When a parent recives a Ribbon KeyTip commit event, it will check
        /// if the child view is enabled before foraging the event.  There is
        /// no support for delayed or an async decision on whether to forage or
        /// not.  The default behaviour assumes forageing.  To override, ensure
        /// that this method returns false.
        /// </summary>
        /// <returns></returns>
        bool HandleKeyTip();
    }
}
