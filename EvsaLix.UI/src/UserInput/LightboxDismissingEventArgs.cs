using System;

namespace EvsaLix.UI.UserInput
{
    public class LightboxDismissingEventArgs : EventArgs
    {
        /// <summary>
        /// Handlers set this to veto the dismissal; the code that raises the event decides how to
        /// honour it.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
