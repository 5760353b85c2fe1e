/*
 * Immutable pair of an element count and a byte count for a buffer of some unmanaged element type.
 * Instances come only from the two factory methods or from Empty. Equality compares both counts,
 * the hash uses the element count alone, and converting to int gives the element count, with null
 * giving 0.
 */
using System;
using System.Runtime.InteropServices;

namespace EvsaLix.Profiling
{
    public sealed class BufferSize : IEquatable<BufferSize>
    {
        private BufferSize(int length, int lengthInBytes)
        {
            Length = length;
            LengthInBytes = lengthInBytes;
        }

        public int Length { get; }
        public int LengthInBytes { get; }

        bool IEquatable<BufferSize>.Equals(BufferSize other)
        {
            return Equals(other);
        }

        public override string ToString()
        {
            return $"{Length:D} ({LengthInBytes:D} bytes)";
        }

        public bool Equals(BufferSize other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Length == other.Length &&
                   LengthInBytes == other.LengthInBytes;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is BufferSize size &&
                   Equals(size);
        }

        public override int GetHashCode()
        {
            // Equal instances always share Length, so hashing on Length alone stays consistent
            // with Equals.
            return Length;
        }

        public static bool operator ==(BufferSize left, BufferSize right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(BufferSize left, BufferSize right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// A null BufferSize converts to 0, the same value that Empty yields.
        /// </summary>
        public static implicit operator int(BufferSize dataCapacity)
        {
            return dataCapacity?.ToInt32() ?? 0;
        }

        public int ToInt32()
        {
            return Length;
        }

        public static BufferSize CreateFromLength<T>(int length)
            where T: unmanaged
        {
            if (length <= 0)
                throw new ArgumentException(@"The buffer length must be greater than 0", nameof(length));

            // The byte count is the element count times the marshalled size of T. For example, 256
            // doubles of 8 bytes each give 2048 bytes.
            var lengthInBytes = length * Marshal.SizeOf<T>();
            return new BufferSize(length, lengthInBytes);
        }
        
        public static BufferSize CreateFromBytes<T>(int byteLength)
            where T : unmanaged
        {
            if (byteLength <= 0)
                throw new ArgumentException(@"The byte length must be greater than 0", nameof(byteLength));

            // Integer division truncates while the given byte count is kept. For example, 10 bytes
            // of int (4 bytes each) gives Length 2 and LengthInBytes 10, so LengthInBytes need not
            // equal Length times the element size.
            var length = byteLength / Marshal.SizeOf<T>();
            return new BufferSize(length, byteLength);
        }

        /// <summary>
        /// Both factories reject values of zero or less, so Empty is the only way to get zero
        /// counts.
        /// </summary>
        public static readonly BufferSize Empty = new BufferSize(0, 0);
    }
}
