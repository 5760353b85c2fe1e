/*
 * Carries a prepare hook's verdict back to FileOperationHandler: whether to abort, and an optional
 * replacement path.
 */
using System;
namespace EvsaLix.UI.UserInput
{
    public class FileOperationHandlerPreparation
    {
        public FileOperationHandlerPreparation(Boolean cancel = false, String newFilePath = null)
        {
            Cancel = cancel;
            NewFilePath = newFilePath;
        }

        /// <summary>
        /// Each access builds a new instance.
        /// </summary>
        public static FileOperationHandlerPreparation Cancelled
        {
            get
            {
                return new FileOperationHandlerPreparation(true);
            }
        }

        public static FileOperationHandlerPreparation Continue
        {
            get
            {
                return new FileOperationHandlerPreparation();
            }
        }

        public Boolean Cancel
        {
            get;
        }

        /// <summary>
        /// Null or blank keeps the path the handler already has.
        /// </summary>
        public String NewFilePath
        {
            get;
        }
    }
}
