namespace EvsaLix.Profiling
{
    using System;

    /// <summary>
    /// Represents a two-dimensional pixel coordinate with integer values.
    /// </summary>
    /// <remarks>
    /// This struct is typically used to represent a position on a screen, image, or other 2D surface.
    /// </remarks>
    public struct PixelPosition : IEquatable<PixelPosition>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PixelPosition"/> struct with the specified x and y values.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        public PixelPosition(int x, int y)
        {
            // The constructor takes any int values, negative ones included; there is no range
            // check against an image size.
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets the x-coordinate of this pixel position.
        /// </summary>
        public int X { get; }

        /// <summary>
        /// Gets the y-coordinate of this pixel position.
        /// </summary>
        public int Y { get; }

        #region Equality members

        /// <summary>
        /// Determines whether the specified object is equal to the current <see cref="PixelPosition"/> instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns><c>true</c> if the specified object is a <see cref="PixelPosition"/> with the same coordinates; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Null and boxed values of any other type fall through to false instead of throwing.
            if (obj is PixelPosition position)
            {
                return Equals(position);
            }

            return false;
        }

        /// <summary>
        /// Determines whether this <see cref="PixelPosition"/> is equal to another <see cref="PixelPosition"/> instance.
        /// </summary>
        /// <param name="position">The position to compare with the current instance.</param>
        /// <returns><c>true</c> if the coordinates are equal; otherwise, <c>false</c>.</returns>
        public bool Equals(PixelPosition position)
        {
            // Equality compares coordinates only and must stay consistent with GetHashCode, so
            // positions work as dictionary or set keys.
            return X == position.X &&
                   Y == position.Y;
        }

        /// <summary>
        /// Returns the hash code for this <see cref="PixelPosition"/> instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // The products overflow by design and must wrap, so this needs unchecked arithmetic. X
            // is mixed in before Y, so (1, 2) and (2, 1) hash differently.
            int hashCode = 1861411795;
            hashCode = (hashCode * -1521134295) + X.GetHashCode();
            hashCode = (hashCode * -1521134295) + Y.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Determines whether two <see cref="PixelPosition"/> instances are equal.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns><c>true</c> if the coordinates are equal; otherwise, <c>false</c>.</returns>
        public static bool operator ==(PixelPosition left, PixelPosition right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two <see cref="PixelPosition"/> instances are not equal.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns><c>true</c> if the coordinates are different; otherwise, <c>false</c>.</returns>
        public static bool operator !=(PixelPosition left, PixelPosition right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        #endregion
    }
}
