/*
 * Three ways a file load can be requested; Prompt, value 0, is the default.
 */
namespace EvsaLix.UI.UserInput
{
    public enum FileLoadType
    {
        Prompt,
        Playback,
        FileBuffer
    }
}
