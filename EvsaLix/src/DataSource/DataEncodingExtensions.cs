namespace EvsaLix.DataSource
{
    /// <summary>
    /// Provide extensions to the <see cref="DataEncoding"/> type.
    /// </summary>
    public static class DataEncodingExtensions
    {
        /// <summary>
        /// Calculates the value for bit shifting for the specified decoding and original encoding.
        /// </summary>
        /// <param name="encoding">The target encoding.</param>
        /// <param name="originalEncoding">The current encoding.</param>
        /// <returns>An <see cref="int"/> to shift the data.</returns>
        public static int CalculateShift(this DataEncoding encoding, DataEncoding originalEncoding)
        {
            // Unsigned originals lose one extra bit. Example: L12 to L16 gives 16 - 12 - 1 = 3,
            // and S16 to S32 gives 32 - 16 = 16. Narrowing gives a negative result, for example
            // L16 to L12 is 12 - 16 - 1 = -5, so callers must handle negative shifts.
            if (IsSigned(originalEncoding))
            {
                return GetBitsPerPixelFromEncoding(encoding) - GetBitsPerPixelFromEncoding(originalEncoding);
            }
            else
            {
                return GetBitsPerPixelFromEncoding(encoding) - GetBitsPerPixelFromEncoding(originalEncoding) - 1;
            }
        }

        /// <summary>
        /// Determines if the data encoding has a signed encoding.
        /// </summary>
        /// <param name="encoding">The target encoding.</param>
        /// <returns>Returns <c>true</c> if encoding in signed. Otherwise false.</returns>
        public static bool IsSigned(this DataEncoding encoding)
        {
            // Only S32 and S16 count as signed here, so S16_14 and S16_13 take the extra minus one
            // in CalculateShift.
            return encoding == DataEncoding.S32 || encoding == DataEncoding.S16;
        }

        private static int GetBitsPerPixelFromEncoding(DataEncoding encoding)
        {
            switch (encoding)
            {
                case DataEncoding.L16_10:
                case DataEncoding.R16_10:
                    {
                        return 10;
                    }

                case DataEncoding.L12:
                case DataEncoding.L16_12:
                case DataEncoding.R16_12:
                    {
                        return 12;
                    }

                case DataEncoding.L16_14:
                case DataEncoding.R16_14:
                    {
                        return 14;
                    }

                case DataEncoding.L16:
                case DataEncoding.S16:
                    {
                        return 16;
                    }

                case DataEncoding.S16_14:
                    {
                        return 14;
                    }

                case DataEncoding.S16_13:
                    {
                        return 13;
                    }

                case DataEncoding.S32:
                    {
                        return 32;
                    }

                // Any encoding not listed above, including ones added to the enum later, is
                // treated as 8 bits.
                default:
                    {
                        return 8;
                    }
            }
        }
    }
}
