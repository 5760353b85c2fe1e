/*
 * Configures a save browser to ask before overwriting an existing file; nothing is remembered
 * between uses.
 */
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    public class PromptToOverwriteConfigurer : IFileBrowserConfigurer<ISaveFileBrowser>
    {
        public void Configure(ISaveFileBrowser browser)
        {
            browser.PromptToOverwrite = true;
        }

        public void RememberConfiguration(ISaveFileBrowser browser)
        {
            
        }
    }
}
