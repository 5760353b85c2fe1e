using System;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Interface which defines an Alert Bar
    /// </summary>
    public interface IAlertBar
    {
        /// <summary>
        /// Displays an alert bar message if it passes the filter rules
        /// </summary>
        /// <param name="message">Message to display in the alert message area. Previous alert is overwritten</param>
        /// <param name="priority">The priority of the alert, Help is used by Help panel</param>
        IDisposable ShowAlert(AlertMessage message, UserInputPriority priority = UserInputPriority.Normal);
    }
}
