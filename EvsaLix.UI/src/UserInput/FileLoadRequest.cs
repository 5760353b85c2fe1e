using EvsaLix.Extensions;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Defines an abstraction commonly composed of other items implementing IFileLoadRequestHandler which are used to modify or 
    /// subscribe to when a file request is completed.
    /// </summary>
    public class FileLoadRequest : FileRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileLoadRequest"/> class.
        /// </summary>
        /// <param name="filePath">The file path associated with the request.</param>
        /// <param name="prompt">
        /// An indicator of whether the requestor wants to explicitly prompt the user to aide in the identification
        /// of the file for load.
        /// </param>
        public FileLoadRequest(FilePath filePath, bool prompt) : base(filePath)
        {
            // Stored only; acting on the prompt flag is up to whatever handles the request.
            Prompt = prompt;
        }

        /// <summary>
        /// Gets an indicator of whether or not the file load user experience should prompt the user.
        /// <note type="info">
        /// <para>For example, an application may set prompting off, to low-key the experience of loading a default layout of data
        /// instead of causing the user experience to prompt.</para>
        /// </note>
        /// </summary>
        /// <value><c>true</c> if prompt; otherwise, <c>false</c>.</value>
        public bool Prompt { get; }
    }
}
