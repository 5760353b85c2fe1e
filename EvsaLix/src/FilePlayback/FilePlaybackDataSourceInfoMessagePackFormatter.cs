/*
 * Writes a FilePlaybackDataSourceInfo as one MessagePack value, the full path string of its
 * FilePath, and rebuilds the info from that value. A null value and a value without a FilePath are
 * both written as nil, and reading nil gives back an info whose FilePath is null.
 */
namespace EvsaLix.FilePlayback
{
    using System.Buffers;
    using EvsaLix.DataSource;
    using EvsaLix.Profiling;
    using global::MessagePack;
    using global::MessagePack.Formatters;

    /// <summary>
    /// Provides a formatter for <see cref="FilePlaybackDataSourceInfo"/>.
    /// </summary>
    internal sealed class FilePlaybackDataSourceInfoMessagePackFormatter
        : DataSourceInfoMessagePackFormatterBase<FilePlaybackDataSourceInfo>, IMessagePackFormatter<FilePlaybackDataSourceInfo>
    {
        /// <inheritdoc/>
        protected override void SerializeValue(ref MessagePackWriter writer, FilePlaybackDataSourceInfo value, MessagePackSerializerOptions options)
        {
            if (value == null || value.FilePath == null)
            {
                writer.WriteNil();
                return;
            }

            writer.Write(value.FilePath.FullPath);
        }

        /// <inheritdoc/>
        protected override FilePlaybackDataSourceInfo DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // TryReadNil only moves past the token when it is nil, so otherwise ReadString reads
            // the stored path.
            if (reader.TryReadNil())
            {
                return new FilePlaybackDataSourceInfo(null);
            }

            var str = reader.ReadString();
            return new FilePlaybackDataSourceInfo(new FilePath(str));
        }
    }
}
