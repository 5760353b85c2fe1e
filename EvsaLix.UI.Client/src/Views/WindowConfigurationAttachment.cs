/*
 * When attached, sets the shell's title to the application's display name, a space and its display
 * version.
 */
using System;
using EvsaLix.Application;

namespace EvsaLix.UI.Views
{
    public class WindowConfigurationAttachment : IWindowAttachment
    {
        private readonly IApplicationInfo _applicationInfo;

        public WindowConfigurationAttachment(IApplicationInfo applicationInfo)
        {
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
        }
        
        public void AttachToWindow(IShell shell)
        {
            shell.SetTitle($"{_applicationInfo.DisplayName} {_applicationInfo.GetDisplayVersion()}");
        }
    }
}
