/*
 * Provides a static catalogue of icon descriptors, each a public read-only field initialized once
 * with an identifier string and a key string. Most fields use their own name as the identifier and
 * that name plus "IconStyle" as the key, but two entries, Polar and RingCoreCrossSection, use keys
 * that cannot be derived this way. Callers read the fields directly; the class has no methods or
 * mutable state.
 */
using System.Windows;

namespace EvsaLix.UI.Icons
{
    public static class DataIcons
    {
        /// <summary>
        /// The usual pattern applies here: "AutoAperture" pairs with "AutoApertureIconStyle". Each
        /// field is assigned once, in declaration order.
        /// </summary>
        public static readonly IconDescriptor AutoAperture = new IconDescriptor("AutoAperture", "AutoApertureIconStyle");
        public static readonly IconDescriptor AutoX = new IconDescriptor("AutoX", "AutoXIconStyle");
        public static readonly IconDescriptor Beam3d = new IconDescriptor("Beam3d", "Beam3dIconStyle");
        public static readonly IconDescriptor BeamCausticDisplay = new IconDescriptor("BeamCausticDisplay", "BeamCausticDisplayIconStyle");
        public static readonly IconDescriptor BeamDisplay = new IconDescriptor("BeamDisplay", "BeamDisplayIconStyle");
        public static readonly IconDescriptor Caustic = new IconDescriptor("Caustic", "CausticIconStyle");
        public static readonly IconDescriptor Charts = new IconDescriptor("Charts", "ChartsIconStyle");
        public static readonly IconDescriptor ChartAutoRange = new IconDescriptor("ChartAutoRange", "ChartAutoRangeIconStyle");
        public static readonly IconDescriptor ClearAll = new IconDescriptor("ClearAll", "ClearAllIconStyle");
        public static readonly IconDescriptor ClearAllCapture = new IconDescriptor("ClearAllCapture", "ClearAllCaptureIconStyle");
        public static readonly IconDescriptor Filter = new IconDescriptor("Filter", "FilterIconStyle");
        public static readonly IconDescriptor FilterAuto = new IconDescriptor("FilterAuto", "FilterAutoIconStyle");
        /// <summary>
        /// Frame is the base entry of a large family; each variant below, such as FramePause or
        /// FrameSum, is its own descriptor with its own key. No variant reuses or derives from this
        /// one.
        /// </summary>
        public static readonly IconDescriptor Frame = new IconDescriptor("Frame", "FrameIconStyle");
        public static readonly IconDescriptor FrameAverage = new IconDescriptor("FrameAverage", "FrameAverageIconStyle");
        public static readonly IconDescriptor FrameClear = new IconDescriptor("FrameClear", "FrameClearIconStyle");
        public static readonly IconDescriptor FrameClearOnCapture = new IconDescriptor("FrameClearOnCapture", "FrameClearOnCaptureIconStyle");
        public static readonly IconDescriptor FrameConvolution = new IconDescriptor("FrameConvolution", "FrameConvolutionIconStyle");
        public static readonly IconDescriptor FrameOffCenter = new IconDescriptor("FrameOffCenter", "FrameOffCenterIconStyle");
        public static readonly IconDescriptor FramePause = new IconDescriptor("FramePause", "FramePauseIconStyle");
        public static readonly IconDescriptor FramePlay = new IconDescriptor("FramePlay", "FramePlayIconStyle");
        /// <summary>
        /// Digits stay inside the name, so the key is "FramePlus1IconStyle". The 1 is part of the
        /// text, not a parameter.
        /// </summary>
        public static readonly IconDescriptor FramePlus1 = new IconDescriptor("FramePlus1", "FramePlus1IconStyle");
        public static readonly IconDescriptor FrameRate = new IconDescriptor("FrameRate", "FrameRateIconStyle");
        public static readonly IconDescriptor FrameSum = new IconDescriptor("FrameSum", "FrameSumIconStyle");
        public static readonly IconDescriptor FrameTooBig = new IconDescriptor("FrameTooBig", "FrameTooBigIconStyle");
        public static readonly IconDescriptor FrameTooBright = new IconDescriptor("FrameTooBright", "FrameTooBrightIconStyle");
        public static readonly IconDescriptor FrameTooDim = new IconDescriptor("FrameTooDim", "FrameTooDimIconStyle");
        public static readonly IconDescriptor FrameTooSmall = new IconDescriptor("FrameTooSmall", "FrameTooSmallIconStyle");
        public static readonly IconDescriptor Goggles3d = new IconDescriptor("Goggles3d", "Goggles3dIconStyle");
        public static readonly IconDescriptor Lambda = new IconDescriptor("Lambda", "LambdaIconStyle");
        /// <summary>
        /// The identifier spells the symbol name out in letters, "LowercaseTheta", and the key
        /// appends "IconStyle" to it, as with the other fields.
        /// </summary>
        public static readonly IconDescriptor LowercaseTheta = new IconDescriptor("LowercaseTheta", "LowercaseThetaIconStyle");
        public static readonly IconDescriptor ManualAperture = new IconDescriptor("ManualAperture", "ManualApertureIconStyle");
        /// <summary>
        /// The identifier is "Polar", but the key is "PolarChartIconStyle". The key therefore
        /// cannot be built by appending "IconStyle" to the field name, and it has to be kept
        /// exactly as written.
        /// </summary>
        public static readonly IconDescriptor Polar = new IconDescriptor("Polar", "PolarChartIconStyle");
        public static readonly IconDescriptor PositionalStability = new IconDescriptor("PositionalStability", "PositionalStabilityIconStyle");
        public static readonly IconDescriptor ResetOnCapture = new IconDescriptor("ResetOnCapture", "ResetOnCaptureIconStyle");
        public static readonly IconDescriptor Results = new IconDescriptor("Results", "ResultsIconStyle");
        public static readonly IconDescriptor ResultFormat = new IconDescriptor("ResultFormat", "ResultFormatIconStyle");
        /// <summary>
        /// The key here is "RingCoreCrossSectionStyle", which ends in "Style" with no "Icon" before
        /// it. Any code that derives keys from names by the usual rule would not produce this
        /// string.
        /// </summary>
        public static readonly IconDescriptor RingCoreCrossSection = new IconDescriptor("RingCoreCrossSection", "RingCoreCrossSectionStyle");
        public static readonly IconDescriptor Ruler = new IconDescriptor("Ruler", "RulerIconStyle");
        public static readonly IconDescriptor ScriptedLowercaseW = new IconDescriptor("ScriptedLowercaseW", "ScriptedLowercaseWIconStyle");
        public static readonly IconDescriptor ScriptedLowercaseZ = new IconDescriptor("ScriptedLowercaseZ", "ScriptedLowercaseZIconStyle");
        public static readonly IconDescriptor Statistics = new IconDescriptor("Statistics", "StatisticsIconStyle");
        /// <summary>
        /// StatisticsClear and StatisticsClearOnCapture are distinct fields with distinct keys,
        /// even though one name begins with the other.
        /// </summary>
        public static readonly IconDescriptor StatisticsClear = new IconDescriptor("StatisticsClear", "StatisticsClearIconStyle");
        public static readonly IconDescriptor StatisticsClearOnCapture = new IconDescriptor("StatisticsClearOnCapture", "StatisticsClearOnCaptureIconStyle");
        public static readonly IconDescriptor Ultracal = new IconDescriptor("Ultracal", "UltracalIconStyle");
        /// <summary>
        /// The horizontal and vertical orientation entries are two unrelated fields. Nothing here
        /// switches between them; each yields its own "…IconStyle" key.
        /// </summary>
        public static readonly IconDescriptor OrientationHorizontal = new IconDescriptor("OrientationHorizontal", "OrientationHorizontalIconStyle");
        public static readonly IconDescriptor OrientationVertical = new IconDescriptor("OrientationVertical", "OrientationVerticalIconStyle"); 
    }
}
