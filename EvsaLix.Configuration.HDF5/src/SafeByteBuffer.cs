using System;
using System.Text;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// A byte buffer of exactly the requested length, handed to native reads and writes.
/// </summary>
public sealed class SafeByteBuffer : IDisposable
{
    public SafeByteBuffer(int size)
    {
        Buffer = new byte[size];
    }

    public byte[] Buffer { get; private set; }

    /// <summary>
    /// The UTF-8 bytes of the text followed by a zero byte, as the native library expects names.
    /// </summary>
    public static SafeByteBuffer ForUTF8String(string value)
    {
        SafeByteBuffer buffer = new(Encoding.UTF8.GetByteCount(value) + 1);
        Encoding.UTF8.GetBytes(value, 0, value.Length, buffer.Buffer, 0);
        return buffer;
    }

    public void Dispose()
    {
        Buffer = null;
    }
}
