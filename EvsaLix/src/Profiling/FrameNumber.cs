/*
 * Frame number wrapper where 0 means no frame, valid numbers start at 1 and negatives are
 * rejected. Empty holds 0 and IsEmpty tests for it. Equality and hash use Value, and int converts
 * both ways, with conversion from int going through the validating constructor.
 */
using System;
using System.Globalization;

namespace EvsaLix.Profiling
{
    public sealed class FrameNumber : IEquatable<FrameNumber>
    {
        /// <summary>
        /// Built by the private constructor. FrameNumber(0), or an implicit conversion from 0,
        /// compares equal to this instance.
        /// </summary>
        public static readonly FrameNumber Empty = new FrameNumber();

        private const int NO_FRAME = 0;
        
        private FrameNumber()
        {
            Value = NO_FRAME;
        }
        
        public FrameNumber(int frameNumber)
        {   
            // For example, -3 throws, while 0 and 5 are accepted.
            if (frameNumber < 1 && frameNumber != NO_FRAME)
                throw new ArgumentException($"The frame number must be greater than {NO_FRAME} or {nameof(NO_FRAME)}");

            Value = frameNumber;
        }

        public int Value { get; }
        public bool IsEmpty => Value == NO_FRAME;

        public bool Equals(FrameNumber other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is FrameNumber number && Equals(number);
        }

        public static FrameNumber FromInt32(int frameNumber)
        {
            return new FrameNumber(frameNumber);
        }

        public override int GetHashCode()
        {
            return Value;
        }

        public static bool operator ==(FrameNumber left, FrameNumber right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Converting a null FrameNumber throws NullReferenceException.
        /// </summary>
        public static implicit operator int(FrameNumber frameNumber)
        {
            return frameNumber.Value;
        }
        
        public static implicit operator FrameNumber(int frameNumber)
        {
            return FromInt32(frameNumber);
        }

        public static bool operator !=(FrameNumber left, FrameNumber right)
        {
            return !Equals(left, right);
        }

        public int ToInt32()
        {
            return Value;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
