/*
 * Configures a save browser so it does not ask before overwriting an existing file; nothing is
 * remembered between uses.
 */
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    public class NoPromptToOverwriteConfigurer : IFileBrowserConfigurer<ISaveFileBrowser>
    {
        public void Configure(ISaveFileBrowser browser)
        {
            browser.PromptToOverwrite = false;
        }

        public void RememberConfiguration(ISaveFileBrowser browser)
        {
            
        }
    }
}
