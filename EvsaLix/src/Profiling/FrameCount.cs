/*
 * Non-negative frame count wrapper with value equality, int conversions in both directions and a
 * persistence surrogate. Converting from int goes through FromInt32 and the constructor, so a
 * negative int throws ArgumentException. Converting to int reads Value. The surrogate stores Value
 * under a single key and restores 50 when that key is absent.
 */
using System;
using System.Globalization;
using EvsaLix.Configuration;

namespace EvsaLix.Profiling
{
    [PersistenceSurrogate(typeof(FrameCountPersistenceSurrogate))]
    public class FrameCount : IEquatable<FrameCount>
    {
        public FrameCount(int count)
        {
            // Zero is accepted; only negative counts are rejected.
            if (count < 0)
                throw new ArgumentException(@"The frame count cannot be less than 0");

            Value = count;
        }

        public int Value { get; }

        public bool Equals(FrameCount other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact type check means that an instance of a class derived from FrameCount never
            // equals a plain FrameCount through this overload.
            if (obj.GetType() != typeof(FrameCount))
                return false;

            return Equals((FrameCount)obj);
        }

        public static FrameCount FromInt32(int frameCount)
        {
            return new FrameCount(frameCount);
        }

        public override int GetHashCode()
        {
            return Value;
        }

        public static bool operator ==(FrameCount left, FrameCount right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Converting a null FrameCount throws NullReferenceException, unlike BufferSize's
        /// conversion, which gives 0.
        /// </summary>
        public static implicit operator int(FrameCount frameNumber)
        {
            return frameNumber.Value;
        }
        
        /// <summary>
        /// For example, assigning 12 gives a FrameCount of 12, while assigning -1 throws in the
        /// constructor.
        /// </summary>
        public static implicit operator FrameCount(int frameNumber)
        {
            return FromInt32(frameNumber);
        }
        
        public static bool operator !=(FrameCount left, FrameCount right)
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

    public sealed class FrameCountPersistenceSurrogate : PersistenceSurrogate<FrameCount>
    {
        protected override FrameCount CreateFromState(IPersistentStateDictionary state)
        {
            if (!state.TryGetValue("Value", out int frameCount))
                frameCount = 50;

            return new FrameCount(frameCount);
        }

        protected override IPersistentStateDictionary GetState(FrameCount persistable)
        {
            return new PersistentStateDictionary
            {
                {"Value", persistable.Value}
            };
        }
    }
}
