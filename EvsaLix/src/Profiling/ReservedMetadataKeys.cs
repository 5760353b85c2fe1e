namespace EvsaLix.Profiling
{
    using System;
    using EvsaLix.DataSource;

    /// <summary>
    /// Provides a set of reserved <see cref="MetadataKey"/> instances used across the system for profiling and data processing.
    /// </summary>
    public static class ReservedMetadataKeys
    {
        /// <summary>
        /// Reserved metadata key for the device's model number.
        /// </summary>
        public static readonly MetadataKey<string> SourceModelNumber = MetadataKey.ForString("SourceModelNumber");

        /// <summary>
        /// Reserved metadata key for the device's serial number.
        /// </summary>
        public static readonly MetadataKey<string> SourceSerialNumber = MetadataKey.ForString("SourceSerialNumber");

        /// <summary>
        /// Reserved metadata key for an optional sequence number of a data frame.
        /// </summary>
        public static readonly MetadataKey<uint?> SequenceID = MetadataKey.ForUnsignedInteger("SequenceID");

        /// <summary>
        /// Reserved metadata key for an optional timestamp associated with data frame.
        /// </summary>
        public static readonly MetadataKey<DateTime?> Time = MetadataKey.ForDateTime("Time");

        /// <summary>
        /// Reserved metadata key for an optional bits per pixel number of a data frame.
        /// </summary>
        public static readonly MetadataKey<int?> BitsPerPixel = MetadataKey.ForInteger("BitsPerPixel");

        /// <summary>
        /// Reserved metadata key for the current optional data encoding type.
        /// </summary>
        public static readonly MetadataKey<DataEncoding?> DataEncoding = MetadataKey.ForEnum<DataEncoding>("DataEncoding");

        /// <summary>
        /// Reserved metadata key for the original optional data encoding type.
        /// </summary>
        public static readonly MetadataKey<DataEncoding?> OriginalDataEncoding = MetadataKey.ForEnum<DataEncoding>("OriginalDataEncoding");

        /// <summary>
        /// Reserved metadata key for the pixel scale. Defaults to 1.0.
        /// </summary>
        public static readonly MetadataKey<double?> PixelScale = MetadataKey.ForDouble("PixelScale", 1d);

        /// <summary>
        /// Reserved metadata key for the saturation state.
        /// </summary>
        public static readonly MetadataKey<bool?> Saturated = MetadataKey.ForBoolean("Saturated");

        /// <summary>
        /// Reserved metadata key for the frame data state. Defaults to <see cref="Profiling.FrameDataState.Raw"/>.
        /// </summary>
        public static readonly MetadataKey<FrameDataState?> FrameDataState = MetadataKey.ForEnum<FrameDataState>("FrameDataState", Profiling.FrameDataState.Raw);
    }
}
