/*
 * Adds multiple selection and a FileNames list beside the inherited single FileName.
 */
using System.Collections.Generic;

namespace EvsaLix.UI.UserInput
{
    public interface IOpenFileBrowser : IFileBrowser
    {
        IList<string> FileNames { get; }

        bool AllowMultipleSelect { get; set; }
    }
}
