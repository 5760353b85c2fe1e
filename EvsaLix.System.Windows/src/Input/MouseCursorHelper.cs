using System.IO;

namespace System.Windows.Input
{
    /// <summary>
    /// Provides a helper for setting the <see cref="Mouse.OverrideCursor"/> with a <see cref="Cursor"/>.
    /// </summary>
    public static class MouseCursorHelper
    {
        private const int BUFFERSIZE = 4096;

        /// <summary>
        /// Loads a <see cref="Cursor"/> from an application's embedded resource.
        /// </summary>
        /// <param name="cursorResource">The application's exposed non-localized embedded cursor resource.</param>
        /// <returns>A <see cref="Cursor"/> initialized with the byte[].</returns>
        public static Cursor LoadCursorFromResource(byte[] cursorResource)
        {
            if (cursorResource == null)
            {
                throw new ArgumentNullException(nameof(cursorResource));
            }

            // Cursor here is built from a file path, so the bytes go through a temp file deleted
            // when temp is disposed.
            using (var temp = TempFile.Create(".cur"))
            {
                File.WriteAllBytes(temp.File, cursorResource);
                return new Cursor(temp.File);
            }
        }

        /// <summary>
        /// Loads a <see cref="Cursor"/> from an embedded Stream.
        /// </summary>
        /// <param name="cursorStream">The cursor stream.</param>
        /// <returns>A <see cref="Cursor"/> initialized from a Stream.</returns>
        public static Cursor LoadCursorFromStream(Stream cursorStream)
        {
            if (cursorStream == null)
            {
                throw new ArgumentNullException(nameof(cursorStream));
            }

            using (var temp = TempFile.Create(".cur"))
            {
                // Disposing the reader also closes cursorStream, so the caller cannot reuse it.
                using (var reader = new BinaryReader(cursorStream))
                using (var writer = new FileStream(temp.File, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
                {
                    var bytes = reader.ReadBytes(BUFFERSIZE);
                    int size = bytes.Length;

                    // A full buffer means more may follow; the last partial or empty read is
                    // written after the loop.
                    while (size >= BUFFERSIZE)
                    {
                        writer.Write(bytes, 0, BUFFERSIZE);
                        size = reader.Read(bytes, 0, BUFFERSIZE);
                    }

                    writer.Write(bytes, 0, size);
                }

                // The file stream is closed before this, so Cursor can open the file.
                return new Cursor(temp.File);
            }
        }
    }
}
