using EvsaLix.Results.Apertures;

namespace EvsaLix.Results
{
    /// <summary>
    /// All results identifiers produced by the beam module.
    /// </summary>
    public static class ResultIdentifiers
    {
        /// <summary>
        /// Peak result identifier.
        /// </summary>
        public const string PEAK = "powerEnergyPeak";

        /// <summary>
        /// Peak location result identifier.
        /// </summary>
        public const string PEAK_LOCATION = "peakLoc";

        /// <summary>
        /// Beam width result identifier.
        /// </summary>
        public const string BEAM_WIDTH = "beamWidth";

        /// <summary>
        /// Percent of peak result identifier - 13.5%.
        /// </summary>
        public const string PERCENT_PEAK_13_5 = "percentOfPeak13_5";

        /// <summary>
        /// Percent of peak result identifier - 50% (FWHM).
        /// </summary>
        public const string PERCENT_PEAK_50 = "percentOfPeak50";

        /// <summary>
        /// Percent of peak result identifier - progressive (knife-edge).
        /// </summary>
        public const string PERCENT_PEAK_PROG = "percentOfPeakProg";

        /// <summary>
        /// 4 sigma result identifier.
        /// </summary>
        public const string D4SIGMA = "d4Sigma";

        /// <summary>
        /// Ellipticity result identifier.
        /// </summary>
        public const string ELLIPTICITY = "ellipticity";

        /// <summary>
        /// Orientation result identifier.
        /// </summary>
        public const string ORIENTATION = "orientation";

        /// <summary>
        /// Centroid location result identifier.
        /// </summary>
        public const string CENTROID_LOCATION = "centroidLoc";

        /// <summary>
        /// Frame pixel scale result identifier.
        /// </summary>
        public const string PIXEL_SCALE = "frameInfoPixelScale";

        /// <summary>
        /// Scan rate error result identifier.
        /// </summary>
        public const string SCAN_RATE_ERROR = "scanRateError";

        /// <summary>
        /// Current scan rate result identifier produced by LBP OCT.
        /// </summary>
        public const string CURRENT_SCAN_RATE = "currentScanRate";

        /// <summary>
        /// Data encoding.
        /// </summary>
        public const string DATA_ENCODING = "dataEncoding";

        /// <summary>
        /// Original data encoding.
        /// </summary>
        public const string ORIGINAL_DATA_ENCODING = "originalDataEncoding";

        /// <summary>
        /// Bits per pixel result identifier.
        /// </summary>
        public const string BITS_PER_PIXEL = "frameInfoBitsPerPixel";

        /// <summary>
        /// Shift result identifier.
        /// </summary>
        public const string SHIFT = "Shift";

        /// <summary>
        /// Source Serial Number result identifier.
        /// </summary>
        public const string SOURCE_SERIAL_NUMBER = "sourceSerialNumber";

        /// <summary>
        /// Source Model Number result identifier.
        /// </summary>
        public const string SOURCE_MODEL_NUMBER = "sourceModelNumber";

        /// <summary>
        /// Timestamp result identifier.
        /// </summary>
        public const string TIME_STAMP = "frameInfoTimestamp";

        /// <summary>
        /// Aperture left absolute result identifier.
        /// </summary>
        public const string APERTURE_LEFT_ABSOLUTE = "apertureLeftAbsolute";

        /// <summary>
        /// Aperture left normalized result identifier.
        /// </summary>
        public const string APERTURE_LEFT_NORMALIZED_PERCENTAGE = "apertureLeftNormalizedPercentage";

        /// <summary>
        /// Aperture right absolute result identifier.
        /// </summary>
        public const string APERTURE_RIGHT_ABSOLUTE = "apertureRightAbsolute";

        /// <summary>
        /// Aperture right normalized result identifier.
        /// </summary>
        public const string APERTURE_RIGHT_NORMALIZED_PERCENTAGE = "apertureRightNormalizedPercentage";

        /// <summary>
        /// Aperture baseline result identifier.
        /// </summary>
        public const string BASELINE = "baseline";

        /// <summary>
        /// Peak identifier.
        /// </summary>
        public static readonly ResultIdentifier Peak = new ResultIdentifier(PEAK);

        /// <summary>
        /// Peak location identifier.
        /// </summary>
        public static readonly ResultIdentifier PeakLocation = new ResultIdentifier(PEAK_LOCATION);

        /// <summary>
        /// Beam width identifier.
        /// </summary>
        public static readonly ResultIdentifier BeamWidth = new ResultIdentifier(BEAM_WIDTH);

        /// <summary>
        /// Percent of peak (13.5%) identifier.
        /// </summary>
        public static readonly ResultIdentifier PercentPeak135 = new ResultIdentifier(PERCENT_PEAK_13_5);

        /// <summary>
        /// Percent of peak (50%) identifier.
        /// </summary>
        public static readonly ResultIdentifier PercentPeak50 = new ResultIdentifier(PERCENT_PEAK_50);

        /// <summary>
        /// Percent of peak (progressive) identifier.
        /// </summary>
        public static readonly ResultIdentifier PercentPeakProg = new ResultIdentifier(PERCENT_PEAK_PROG);

        /// <summary>
        /// 4 sigma identifier.
        /// </summary>
        public static readonly ResultIdentifier D4sigma = new ResultIdentifier(D4SIGMA);

        /// <summary>
        /// Ellipticity identifier.
        /// </summary>
        public static readonly ResultIdentifier Ellipticity = new ResultIdentifier(ELLIPTICITY);

        /// <summary>
        /// Orientation identifier.
        /// </summary>
        public static readonly ResultIdentifier Orientation = new ResultIdentifier(ORIENTATION);

        /// <summary>
        /// Centroid location identifier.
        /// </summary>
        public static readonly ResultIdentifier CentroidLocation = new ResultIdentifier(CENTROID_LOCATION);

        /// <summary>
        /// Pixel scale identifier.
        /// </summary>
        public static readonly ResultIdentifier PixelScale = new ResultIdentifier(PIXEL_SCALE);

        /// <summary>
        /// Scan rate error identifier.
        /// </summary>
        public static readonly ResultIdentifier ScanRateError = new ResultIdentifier(SCAN_RATE_ERROR);

        /// <summary>
        /// Current scan rate value produced by LBP OCT.
        /// </summary>
        public static readonly ResultIdentifier CurrentScanRate = new ResultIdentifier(CURRENT_SCAN_RATE);

        /// <summary>
        /// Data encoding identifier.
        /// </summary>
        public static readonly ResultIdentifier DataEncoding = new ResultIdentifier(DATA_ENCODING);

        /// <summary>
        /// Original data encoding identifier.
        /// </summary>
        public static readonly ResultIdentifier OriginalDataEncoding = new ResultIdentifier(ORIGINAL_DATA_ENCODING);

        /// <summary>
        /// Bits per pixel identifier.
        /// </summary>
        public static readonly ResultIdentifier BitsPerPixel = new ResultIdentifier(BITS_PER_PIXEL);

        /// <summary>
        /// Shift identifier.
        /// </summary>
        public static readonly ResultIdentifier Shift = new ResultIdentifier(SHIFT);

        /// <summary>
        /// Source Serial Number identifier.
        /// </summary>
        public static readonly ResultIdentifier SourceSerialNumber = new ResultIdentifier(SOURCE_SERIAL_NUMBER);

        /// <summary>
        /// Source Model Number identifier.
        /// </summary>
        public static readonly ResultIdentifier SourceModelNumber = new ResultIdentifier(SOURCE_MODEL_NUMBER);

        /// <summary>
        /// Time stamp identifier.
        /// </summary>
        public static readonly ResultIdentifier TimeStamp = new ResultIdentifier(TIME_STAMP);

        /// <summary>
        /// Aperture absolute identifier.
        /// </summary>
        public static readonly ResultIdentifier ApertureLeftAbsolute = new ResultIdentifier(APERTURE_LEFT_ABSOLUTE);

        /// <summary>
        /// Aperture normalized identifier.
        /// </summary>
        public static readonly ResultIdentifier ApertureLeftNormalizedPercentage = new ResultIdentifier(APERTURE_LEFT_NORMALIZED_PERCENTAGE);

        /// <summary>
        /// Aperture absolute identifier.
        /// </summary>
        public static readonly ResultIdentifier ApertureRightAbsolute = new ResultIdentifier(APERTURE_RIGHT_ABSOLUTE);

        /// <summary>
        /// Aperture normalized identifier.
        /// </summary>
        public static readonly ResultIdentifier ApertureRightNormalizedPercentage = new ResultIdentifier(APERTURE_RIGHT_NORMALIZED_PERCENTAGE);

        /// <summary>
        /// Aperture baseline identifier.
        /// </summary>
        public static readonly ResultIdentifier Baseline = new ResultIdentifier(BASELINE);
    }
}
