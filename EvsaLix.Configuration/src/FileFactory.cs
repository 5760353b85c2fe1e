/*
 * Sends each create, append or open request to the first registered handler whose IsHandlerForFile
 * accepts the path, and returns that handler's factory task unchanged. Handlers are checked in
 * list order, so when two accept the same file only the earlier one is used. Every method throws
 * ArgumentNullException for a null path and ArgumentException when no handler matches, including
 * when the list is empty; Open also requires the file to exist first.
 */
namespace EvsaLix.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using EvsaLix;

    /// <summary>
    /// A class to provide access to <see cref="IPersistedFileWriter" /> and <see cref="IPersistedFileReader" />
    /// objects given an extension and the file handlers that have been registered with this factory.
    /// </summary>
    public class FileFactory : IPersistedFileFactory
    {
        /// <summary>
        /// The caller's list is stored by reference, not copied, so its order sets priority between
        /// handlers.
        /// </summary>
        private readonly IReadOnlyList<IPersistedFileHandler> _fileHandlers;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFactory" /> class.
        /// </summary>
        /// <param name="fileHandlers">The file handlers.</param>
        /// <exception cref="System.ArgumentNullException">fileHandlers</exception>
        public FileFactory(IReadOnlyList<IPersistedFileHandler> fileHandlers)
        {
            _fileHandlers = fileHandlers ?? throw new ArgumentNullException(nameof(fileHandlers));
        }

        /// <inheritdoc />
        public Task<IPersistedFileWriter> Create(FilePath filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException(nameof(filePath));

            // The loop returns on the first match, so any later handler for the same extension is
            // never reached.
            foreach (var fileHandler in _fileHandlers)
            {
                if (fileHandler.IsHandlerForFile(filePath))
                    return fileHandler.Factory.Create(filePath);
            }
            // Also thrown at once when the handler list is empty.
            throw new ArgumentException("The specified file extension is not supported.");
        }

        /// <inheritdoc />
        public Task<IPersistedFileWriter> Append(FilePath filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException(nameof(filePath));

            foreach (var fileHandler in _fileHandlers)
            {
                if (fileHandler.IsHandlerForFile(filePath))
                    return fileHandler.Factory.Append(filePath);
            }
            throw new ArgumentException("The specified file extension is not supported.");
        }

        /// <inheritdoc />
        public Task<IPersistedFileReader> Open(FilePath filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException(nameof(filePath));
            // Existence is checked before handler lookup, so a missing file with an unsupported
            // extension raises FileNotFoundException, not ArgumentException.
            if (filePath.Exists == false)
                throw new FileNotFoundException($"The file could not be found", filePath.FullPath);
            foreach (var fileHandler in _fileHandlers)
            {
                if (fileHandler.IsHandlerForFile(filePath))
                    return fileHandler.Factory.Open(filePath);
            }
            throw new ArgumentException("The specified file extension is not supported.");
        }
    }
}
