/*
 * Adds save-only options: always appending the default extension, and prompts to create or
 * overwrite.
 */
namespace EvsaLix.UI.UserInput
{
    public interface ISaveFileBrowser : IFileBrowser
    {
        bool AlwaysAppendDefaultExtension { get; set; }

        bool PromptToCreate { get; set; }

        bool PromptToOverwrite { get; set; }
    }
}
