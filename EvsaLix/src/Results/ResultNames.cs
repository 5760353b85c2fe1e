/*
 * Defines a fixed registry of result keys, where each result is named once by a string constant
 * and once by a ResultIdentifier built from that same constant. The constants can be used wherever
 * C# requires a constant expression, and the static readonly fields give callers a ready
 * identifier object without constructing one themselves. The fields are created during type
 * initialization in declaration order, and each reads only a constant, so no field depends on
 * another field. Adding a result means adding a constant to the first block and its matching field
 * to the second.
 */
namespace EvsaLix.Results
{
    /// <summary>
    /// Identifier names for all results that annotated Result objects can
    /// provide.
    /// </summary>
    public static class ResultNames
    {
        /// <summary>
        /// Each literal here is the key text a result is known by; the constant's name is only the
        /// C# handle, and the two do not always agree, so copy the literal exactly rather than
        /// deriving it from the name. Because these are const, C# copies their values into every
        /// assembly that references them at compile time, so a changed literal only reaches other
        /// assemblies after they are rebuilt. No two literals in this list are equal, even when
        /// case is ignored.
        /// </summary>
        public const string ANGULAR_FLUENCE = "angularFluenceCounts";
        /// <summary>
        /// For several pairs the constant without _PE has a literal containing "Counts" and its _PE
        /// twin drops that word. For example, ANGULAR_FLUENCE is "angularFluenceCounts" and
        /// ANGULAR_FLUENCE_PE is "angularFluence". The same split holds for RADIANT_INTENSITY,
        /// EFFECTIVE_AVG_FLUENCE and GAUSS_HEIGHT_ZG.
        /// </summary>
        public const string ANGULAR_FLUENCE_PE = "angularFluence";
        public const string AVERAGE_DENSITY = "avg_Density";
        /// <summary>
        /// The marker sits inside this literal ("avg_PE_Density") rather than at its end, so a
        /// search for literals ending in "_PE_" does not find it.
        /// </summary>
        public const string AVERAGE_DENSITY_PE = "avg_PE_Density";
        public const string AVG_PULSE_POWER = "avgPulsePower";
        public const string RADIANT_INTENSITY = "radiantIntensityCounts";
        public const string RADIANT_INTENSITY_PE = "radiantIntensity";
        /// <summary>
        /// For TOTAL, PEAK, MIN and EFFECTIVE, the _PE twin appends "_PE_" to the plain literal
        /// instead of dropping a word, so "powerEnergyTotal" becomes "powerEnergyTotal_PE_".
        /// </summary>
        public const string TOTAL = "powerEnergyTotal";
        public const string TOTAL_PE = "powerEnergyTotal_PE_";
        public const string PEAK = "powerEnergyPeak";
        public const string PEAK_PE = "powerEnergyPeak_PE_";
        public const string PEAK_X = "peakLocX";
        /// <summary>
        /// These two end in a bare X or Y ("peakLocX"), unlike the "_XM_"/"_Ym_" suffixes most axis
        /// pairs below use, so no single rule turns a base literal into its axis forms.
        /// </summary>
        public const string PEAK_Y = "peakLocY";
        public const string PEAK_PULSE_POWER = "peakPulsePower";
        public const string MIN = "powerEnergyMin";
        public const string MIN_PE = "powerEnergyMin_PE_";
        public const string CENTROID_X = "centroidX";
        public const string CENTROID_Y = "centroidY";
        /// <summary>
        /// Most axis pairs end the X literal in "_XM_" with a capital M and the Y literal in "_Ym_"
        /// with a lowercase m, as in "smallestSlit954_XM_" and "smallestSlit954_Ym_". An axis
        /// literal written with other casing is a different string and so a different key.
        /// </summary>
        public const string EPSS954_X = "smallestSlit954_XM_";
        public const string EPSS954_Y = "smallestSlit954_Ym_";
        /// <summary>
        /// SA865 and SAPROG have no axis variants here. Each KE group that follows has a base
        /// literal plus an _X and a _Y form that append "_XM_" and "_Ym_" to it.
        /// </summary>
        public const string SA865 = "smallestAperture865";
        public const string SAPROG = "smallestAperatureProg";
        public const string KE1090 = "knifeEdge1090";
        public const string KE1090_X = "knifeEdge1090_XM_";
        public const string KE1090_Y = "knifeEdge1090_Ym_";
        public const string KE1684 = "knifeEdge1684";
        public const string KE1684_X = "knifeEdge1684_XM_";
        public const string KE1684_Y = "knifeEdge1684_Ym_";
        public const string KEPROG = "knifeEdgeProg";
        public const string KEPROG_X = "knifeEdgeProg_XM_";
        public const string KEPROG_Y = "knifeEdgeProg_Ym_";
        /// <summary>
        /// PERCENT_PEAK_CLIP does not extend "percentOfPeak" but uses its own stem
        /// "percentPeakClip", so a prefix search on "percentOfPeak" returns only the three entries
        /// just above.
        /// </summary>
        public const string PERCENT_PEAK = "percentOfPeak";
        public const string PERCENT_PEAK_X = "percentOfPeak_XM_";
        public const string PERCENT_PEAK_Y = "percentOfPeak_Ym_";
        public const string PERCENT_PEAK_CLIP = "percentPeakClip";
        public const string PERCENT_TOTAL = "percentOfTotal";
        public const string PERCENT_TOTAL_X = "percentOfTotal_XM_";
        public const string PERCENT_TOTAL_Y = "percentOfTotal_Ym_";
        /// <summary>
        /// PERCENT_TOTAL has four suffixed variants: "_XM_" and "_Ym_" as elsewhere, plus "_CX_"
        /// and "_CY_", which appear in no other group here.
        /// </summary>
        public const string PERCENT_TOTAL_CX = "percentOfTotal_CX_";
        public const string PERCENT_TOTAL_CY = "percentOfTotal_CY_";
        public const string MOVING_SLIT = "movingSlit";
        public const string MOVING_SLIT_X = "movingSlit_XM_";
        public const string MOVING_SLIT_Y = "movingSlit_Ym_";
        /// <summary>
        /// Every top-hat literal from here to EDGE_STEEPNESS begins with "topHat". The
        /// average-fluence pair shortens the stem to "topHatEffAvgFluence", and FRACTIONAL has a
        /// single constant whose literal still ends in "_PE_", another case where the name and the
        /// literal disagree on the marker.
        /// </summary>
        public const string EFFECTIVE = "topHatEffective";
        public const string EFFECTIVE_PE = "topHatEffective_PE_";
        public const string EFFECTIVE_AREA = "topHatEffectiveArea";
        public const string EFFECTIVE_AVG_FLUENCE = "topHatEffAvgFluenceCounts";
        public const string EFFECTIVE_AVG_FLUENCE_PE = "topHatEffAvgFluence";
        public const string FLATNESS_FACTOR = "topHatFlatness";
        public const string FRACTIONAL = "topHatFractional_PE_";
        public const string UNIFORMITY = "topHatUniformity";
        public const string PLATEAU_UNIFORMITY = "topHatPlateauUniformity";
        public const string EDGE_STEEPNESS = "topHatEdgeSteepness";
        /// <summary>
        /// The 2D axis forms put "_XM_"/"_Ym_" straight after the stem ("d4Sigma_XM_"), while the
        /// 1D forms insert "1D" first ("d4Sigma1D_XM_"). The two literals differ only by those two
        /// characters.
        /// </summary>
        public const string D4SIGMA = "d4Sigma";
        public const string D4SIGMA_X = "d4Sigma_XM_";
        public const string D4SIGMA_Y = "d4Sigma_Ym_";
        public const string D4SIGMA_1D_X = "d4Sigma1D_XM_";
        public const string D4SIGMA_1D_Y = "d4Sigma1D_Ym_";
        public const string PERCENT_IN_APERTURE = "percentInAperture";
        public const string CROSS_SECTION_AREA = "crossSectionArea";
        public const string EFFICIENCY = "efficiency";
        public const string CURSOR_TO_CROSSHAIR = "cursorCrossHairDistance";
        public const string CENTROID_TO_CROSSHAIR = "centroidCrossHairDistance";
        /// <summary>
        /// Every literal from BITS_PER_PIXEL through PIXEL_PITCH begins with "frameInfo", which
        /// sets these entries apart from the measured values around them. Search by the literal:
        /// PIXEL_PITCH's text is "frameInfoPixelScale", and CAMERA_SN's is
        /// "frameInfoCameraSerialNumber".
        /// </summary>
        public const string BITS_PER_PIXEL = "frameInfoBitsPerPixel";
        public const string COMMENT = "frameInfoComment";
        public const string GAMMA = "frameInfoGamma";
        public const string WIDTH = "frameInfoWidth";
        public const string HEIGHT = "frameInfoHeight";
        public const string FRAME_ID = "frameInfoId";
        public const string EXPOSURE = "frameInfoExposure";
        public const string GAIN = "frameInfoGain";
        public const string BLACK_LEVEL = "frameInfoBlackLevel";
        public const string MULTITAP = "frameInfoMultitap";
        public const string CAMERA_TEMPERATURE = "frameInfoCameraTemperature";
        public const string CAMERA_MODEL = "frameInfoCameraModel";
        public const string CAMERA_SN = "frameInfoCameraSerialNumber";
        public const string OFFSET_X = "frameInfoOffsetX";
        public const string OFFSET_Y = "frameInfoOffsetY";
        public const string TIMESTAMP = "frameInfoTimestamp";
        public const string BINNING = "frameInfoBinning";
        public const string PIXEL_PITCH = "frameInfoPixelScale";
        /// <summary>
        /// The 2D fit literals begin with "gaussian", while several 1D forms further down use the
        /// shorter "gauss" (for example "gaussWidth1D_XM_" against "gaussianWidth_XM_"). A prefix
        /// search on one stem therefore misses the other group.
        /// </summary>
        public const string GAUSS_CENTROID_X = "gaussianCentroidX";
        public const string GAUSS_CENTROID_Y = "gaussianCentroidY";
        public const string DELTA_CENTROID_X = "gaussianDeltaCentroidX";
        public const string DELTA_CENTROID_Y = "gaussianDeltaCentroidY";
        /// <summary>
        /// DG_X and DG_Y carry "gaussianWidth" literals, so searching the literals for the
        /// constant's letters does not find them.
        /// </summary>
        public const string DG_X = "gaussianWidth_XM_";
        public const string DG_Y = "gaussianWidth_Ym_";
        public const string GOODNESS_OF_FIT = "gaussianGoodnessOfFit";
        public const string ROUGHNESS_OF_FIT = "gaussianRoughnessOfFit";
        public const string GAUSS_HEIGHT_ZG = "gaussianHeightCounts";
        public const string GAUSS_HEIGHT_ZG_PE = "gaussianHeight";
        /// <summary>
        /// DELTA_CENTROID has no axis suffix, while DELTA_CENTROID_X/Y just above it append a bare
        /// X or Y to the same stem ("gaussianDeltaCentroidX").
        /// </summary>
        public const string DELTA_CENTROID = "gaussianDeltaCentroid";
        /// <summary>
        /// The base literal "divergenceDAngle" is not a prefix of its axis forms
        /// ("divergenceAngle_XM_"), so the three cannot be matched by one prefix.
        /// </summary>
        public const string DIVERGENCE = "divergenceDAngle";
        public const string DIVERGENCE_X = "divergenceAngle_XM_";
        public const string DIVERGENCE_Y = "divergenceAngle_Ym_";
        /// <summary>
        /// The unsuffixed constants ORIENTATION, ELLIPTICITY and ECCENTRICITY carry the long
        /// "_DoesNotForceOffAxis" literals. The *_FORCES_OFFAXIS constants carry the short
        /// lowercase words "orientation", "ellipticity" and "eccentricity". A lookup by the plain
        /// word therefore reaches the FORCES_OFFAXIS entry, not the one named ORIENTATION.
        /// </summary>
        public const string ORIENTATION = "Orientation_DoesNotForceOffAxis";
        public const string ELLIPTICITY = "Ellipticity_DoesNotForceOffAxis";
        public const string ECCENTRICITY = "Eccentricity_DoesNotForceOffAxis";
        public const string ORIENTATION_FORCES_OFFAXIS = "orientation";
        public const string ELLIPTICITY_FORCES_OFFAXIS = "ellipticity";
        public const string ECCENTRICITY_FORCES_OFFAXIS = "eccentricity";
        /// <summary>
        /// From here to ROUGHNESS_OF_FIT_1D_Y, each result comes as an X/Y pair whose literal puts
        /// "1D" before the axis suffix ("flatness1D_XM_", "flatness1D_Ym_").
        /// </summary>
        public const string FLATNESS_FACTOR_1D_X = "flatness1D_XM_";
        public const string FLATNESS_FACTOR_1D_Y = "flatness1D_Ym_";
        public const string EFFECTIVE_AREA_1D_X = "effectiveArea1D_XM_";
        public const string EFFECTIVE_AREA_1D_Y = "effectiveArea1D_Ym_";
        /// <summary>
        /// The 1D effective pair follows the Counts split: EFFECTIVE_1D_X is
        /// "effective1DCounts_XM_" and EFFECTIVE_1D_X_PE is "effective1D_XM_", with the same
        /// pattern on Y.
        /// </summary>
        public const string EFFECTIVE_1D_X = "effective1DCounts_XM_";
        public const string EFFECTIVE_1D_X_PE = "effective1D_XM_";
        public const string EFFECTIVE_1D_Y = "effective1DCounts_Ym_";
        public const string EFFECTIVE_1D_Y_PE = "effective1D_Ym_";
        /// <summary>
        /// EFFECTIVE_AVG_FLUENCE_1D_X/Y have no _PE twin and no "Counts" in their literals, unlike
        /// the 2D average-fluence pair.
        /// </summary>
        public const string EFFECTIVE_AVG_FLUENCE_1D_X = "effAvgFluence1D_XM_";
        public const string EFFECTIVE_AVG_FLUENCE_1D_Y = "effAvgFluence1D_Ym_";
        public const string FRACTIONAL_1D_X = "fractional1D_XM_";
        public const string FRACTIONAL_1D_Y = "fractional1D_Ym_";
        public const string EDGE_STEEPNESS_1D_X = "edgeSteepness1D_XM_";
        public const string EDGE_STEEPNESS_1D_Y = "edgeSteepness1D_Ym_";
        public const string UNIFORMITY_1D_X = "uniformity1D_XM_";
        public const string UNIFORMITY_1D_Y = "uniformity1D_Ym_";
        public const string PLATEAU_UNIFORMITY_1D_X = "plateauUniformity1D_XM_";
        public const string PLATEAU_UNIFORMITY_1D_Y = "plateauUniformity1D_Ym_";
        /// <summary>
        /// These names put PE before the axis letter (_1D_PE_X), whereas the EFFECTIVE_1D names put
        /// it after (_1D_X_PE). The literals still follow the Counts split:
        /// "gaussHeight1DCounts_XM_" against "gaussHeight1D_XM_".
        /// </summary>
        public const string GAUSS_HEIGHT_ZG_1D_X = "gaussHeight1DCounts_XM_";
        public const string GAUSS_HEIGHT_ZG_1D_PE_X = "gaussHeight1D_XM_";
        public const string GAUSS_HEIGHT_ZG_1D_Y = "gaussHeight1DCounts_Ym_";
        public const string GAUSS_HEIGHT_ZG_1D_PE_Y = "gaussHeight1D_Ym_";
        public const string DG_1D_X = "gaussWidth1D_XM_";
        public const string DG_1D_Y = "gaussWidth1D_Ym_";
        public const string GAUSS_CENTROID_1D_X = "gaussCentroid1D_XM_";
        public const string GAUSS_CENTROID_1D_Y = "gaussCentroid1D_Ym_";
        public const string DELTA_CENTROID_1D_X = "gaussDeltaCentroid1D_XM_";
        public const string DELTA_CENTROID_1D_Y = "gaussDeltaCentroid1D_Ym_";
        public const string GOODNESS_OF_FIT_1D_X = "goodnessOfFit1D_XM_";
        public const string GOODNESS_OF_FIT_1D_Y = "goodnessOfFit1D_Ym_";
        public const string ROUGHNESS_OF_FIT_1D_X = "roughnessOfFit1D_XM_";
        public const string ROUGHNESS_OF_FIT_1D_Y = "roughnessOfFit1D_Ym_";
        /// <summary>
        /// From here on, most literals start with an uppercase letter, and several use a bare X or
        /// Y ending ("KnifeEdgeTotals_X", "BeamWidthX"). The CENTROID_INDEX literals extend the
        /// totals literals, so "KnifeEdgeTotals_X" is a prefix of "KnifeEdgeTotals_X_CentroidIndex"
        /// and a prefix match on the first also hits the second.
        /// </summary>
        public const string KNIFE_EDGE_TOTALS_X = "KnifeEdgeTotals_X";
        public const string KNIFE_EDGE_TOTALS_Y = "KnifeEdgeTotals_Y";
        public const string KNIFE_EDGE_TOTALS_X_CENTROID_INDEX = "KnifeEdgeTotals_X_CentroidIndex";
        public const string KNIFE_EDGE_TOTALS_Y_CENTROID_INDEX = "KnifeEdgeTotals_Y_CentroidIndex";
        /// <summary>
        /// Three on-axis sigma keys, X2, Y2 and XY, each ending in "_OnAxis". They have no
        /// "_XM_"/"_Ym_" suffix.
        /// </summary>
        public const string SIGMA_X2_ON_AXIS = "SigmaX2_OnAxis";
        public const string SIGMA_Y2_ON_AXIS = "SigmaY2_OnAxis";
        public const string SIGMA_XY_ON_AXIS = "SigmaXY_OnAxis";
        public const string BEAM_WIDTH = "BeamWidth";
        public const string BEAM_WIDTH_X = "BeamWidthX";
        public const string BEAM_WIDTH_Y = "BeamWidthY";
        /// <summary>
        /// BEAM_TOTAL and BEAM_TOTAL_LEGACY are keys of their own, separate from TOTAL
        /// ("powerEnergyTotal"). Nothing in this class links the three.
        /// </summary>
        public const string BEAM_TOTAL = "BeamTotal";
        public const string BEAM_TOTAL_LEGACY = "BeamTotalLegacy";
        /// <summary>
        /// PERCENT_TOTAL_CLIP ("PercentTotalClip") and PERCENT_PEAK_CLIP ("percentPeakClip") differ
        /// in their first letter's case as well as their stem. The literal ending in
        /// "BeamWidthBasis" is a second clip key beside them.
        /// </summary>
        public const string PERCENT_TOTAL_CLIP = "PercentTotalClip";
        public const string PERCENT_TOTAL_CLIP_BEAM_WIDTH_BASIS = "PercentTotalClipBasedOnBeamWidthBasis";
        /// <summary>
        /// These add two more orientation keys, giving four distinct orientation literals in all:
        /// "Orientation_DoesNotForceOffAxis", "orientation", "OrientationISO" and
        /// "OrientationLegacy".
        /// </summary>
        public const string ORIENTATION_ISO = "OrientationISO";
        public const string ORIENTATION_LEGACY = "OrientationLegacy";
        public const string SHIFT = "Shift";
        /// <summary>
        /// The Gauss data and top-hat clip keys each come as a 2D literal plus "1DX" and "1DY"
        /// forms, with no underscore between the stem and the axis.
        /// </summary>
        public const string GAUSS_DATA = "GaussData";
        public const string GAUSS_DATA_1D_X = "GaussData1DX";
        public const string GAUSS_DATA_1D_Y = "GaussData1DY";
        public const string TOPHAT_CLIP = "TopHatClip";
        public const string TOPHAT_CLIP_1D_X = "TopHatClip1DX";
        public const string TOPHAT_CLIP_1D_Y = "TopHatClip1DY";
        public const string CURSOR_DATA_1D = "CursorData1D";
        /// <summary>
        /// These 1D peak, minimum and total keys ("Peak1DX", "Min1DX", "Total1DX") share no text
        /// with the 2D "powerEnergyPeak", "powerEnergyMin" and "powerEnergyTotal" keys.
        /// </summary>
        public const string PEAK_1D_X = "Peak1DX";
        public const string PEAK_1D_Y = "Peak1DY";
        public const string MIN_1D_X = "Min1DX";
        public const string MIN_1D_Y = "Min1DY";
        public const string TOTAL_1D_X = "Total1DX";
        public const string TOTAL_1D_Y = "Total1DY";
        /// <summary>
        /// Unlike their uppercase neighbours, the 1D centroid literals begin lowercase
        /// ("centroid1DX"), and they differ from the 2D "centroidX" only by "1D".
        /// </summary>
        public const string CENTROID_1D_X = "centroid1DX";
        public const string CENTROID_1D_Y = "centroid1DY";
        public const string BEAM_WIDTH_1D_X = "BeamWidth1DX";
        public const string BEAM_WIDTH_1D_Y = "BeamWidth1DY";
        public const string CENTROID_POSITION_POINT = "CentroidPositionPoint";
        public const string PEAK_POSITION_POINT = "PeakPositionPoint";
        /// <summary>
        /// The statistic literals are short generic words. STATISTIC_MIN is "Min" while MIN is
        /// "powerEnergyMin", so StatisticMin and Min below carry different keys even though their
        /// names look alike.
        /// </summary>
        public const string STATISTIC_MIN = "Min";
        public const string STATISTIC_MAX = "Max";
        public const string STATISTIC_STDDEV = "StdDev";
        public const string STATISTIC_MEAN = "Mean";
        public const string STATISTIC_SAMPLESIZE = "SampleSize";
        /// <summary>
        /// DISPLAYED is the last constant and pairs with the last field below.
        /// </summary>
        public const string DISPLAYED = "Displayed";

        // Result Identifier constants
        public static readonly ResultIdentifier AngularFluence = new ResultIdentifier(ANGULAR_FLUENCE);
        /// <summary>
        /// Each constant above has exactly one ResultIdentifier field in this block, in the same
        /// order, built by passing that constant to the constructor. The field name is the
        /// constant's name in PascalCase, so D4SIGMA_1D_X becomes D4sigma1dX. As static readonly
        /// fields, they are assigned once during static initialization and cannot be reassigned
        /// afterwards. A new result added to only one block is reachable through that form alone.
        /// </summary>
        public static readonly ResultIdentifier AngularFluencePe = new ResultIdentifier(ANGULAR_FLUENCE_PE);
        public static readonly ResultIdentifier AverageDensity = new ResultIdentifier(AVERAGE_DENSITY);
        public static readonly ResultIdentifier AverageDensityPe = new ResultIdentifier(AVERAGE_DENSITY_PE);
        public static readonly ResultIdentifier AvgPulsePower = new ResultIdentifier(AVG_PULSE_POWER);
        public static readonly ResultIdentifier RadiantIntensity = new ResultIdentifier(RADIANT_INTENSITY);
        public static readonly ResultIdentifier RadiantIntensityPe = new ResultIdentifier(RADIANT_INTENSITY_PE);
        public static readonly ResultIdentifier Total = new ResultIdentifier(TOTAL);
        public static readonly ResultIdentifier TotalPe = new ResultIdentifier(TOTAL_PE);
        public static readonly ResultIdentifier Peak = new ResultIdentifier(PEAK);
        public static readonly ResultIdentifier PeakPe = new ResultIdentifier(PEAK_PE);
        public static readonly ResultIdentifier PeakX = new ResultIdentifier(PEAK_X);
        public static readonly ResultIdentifier PeakY = new ResultIdentifier(PEAK_Y);
        public static readonly ResultIdentifier PeakPulsePower = new ResultIdentifier(PEAK_PULSE_POWER);
        public static readonly ResultIdentifier Min = new ResultIdentifier(MIN);
        public static readonly ResultIdentifier MinPe = new ResultIdentifier(MIN_PE);
        public static readonly ResultIdentifier CentroidX = new ResultIdentifier(CENTROID_X);
        public static readonly ResultIdentifier CentroidY = new ResultIdentifier(CENTROID_Y);
        public static readonly ResultIdentifier Epss954X = new ResultIdentifier(EPSS954_X);
        public static readonly ResultIdentifier Epss954Y = new ResultIdentifier(EPSS954_Y);
        public static readonly ResultIdentifier Sa865 = new ResultIdentifier(SA865);
        public static readonly ResultIdentifier Saprog = new ResultIdentifier(SAPROG);
        public static readonly ResultIdentifier Ke1090 = new ResultIdentifier(KE1090);
        public static readonly ResultIdentifier Ke1090X = new ResultIdentifier(KE1090_X);
        public static readonly ResultIdentifier Ke1090Y = new ResultIdentifier(KE1090_Y);
        public static readonly ResultIdentifier Ke1684 = new ResultIdentifier(KE1684);
        public static readonly ResultIdentifier Ke1684X = new ResultIdentifier(KE1684_X);
        public static readonly ResultIdentifier Ke1684Y = new ResultIdentifier(KE1684_Y);
        public static readonly ResultIdentifier Keprog = new ResultIdentifier(KEPROG);
        public static readonly ResultIdentifier KeprogX = new ResultIdentifier(KEPROG_X);
        public static readonly ResultIdentifier KeprogY = new ResultIdentifier(KEPROG_Y);
        public static readonly ResultIdentifier PercentPeak = new ResultIdentifier(PERCENT_PEAK);
        public static readonly ResultIdentifier PercentPeakX = new ResultIdentifier(PERCENT_PEAK_X);
        public static readonly ResultIdentifier PercentPeakY = new ResultIdentifier(PERCENT_PEAK_Y);
        public static readonly ResultIdentifier PercentPeakClip = new ResultIdentifier(PERCENT_PEAK_CLIP);
        public static readonly ResultIdentifier PercentTotal = new ResultIdentifier(PERCENT_TOTAL);
        public static readonly ResultIdentifier PercentTotalX = new ResultIdentifier(PERCENT_TOTAL_X);
        public static readonly ResultIdentifier PercentTotalY = new ResultIdentifier(PERCENT_TOTAL_Y);
        public static readonly ResultIdentifier PercentTotalCx = new ResultIdentifier(PERCENT_TOTAL_CX);
        public static readonly ResultIdentifier PercentTotalCy = new ResultIdentifier(PERCENT_TOTAL_CY);
        public static readonly ResultIdentifier MovingSlit = new ResultIdentifier(MOVING_SLIT);
        public static readonly ResultIdentifier MovingSlitX = new ResultIdentifier(MOVING_SLIT_X);
        public static readonly ResultIdentifier MovingSlitY = new ResultIdentifier(MOVING_SLIT_Y);
        public static readonly ResultIdentifier Effective = new ResultIdentifier(EFFECTIVE);
        public static readonly ResultIdentifier EffectivePe = new ResultIdentifier(EFFECTIVE_PE);
        public static readonly ResultIdentifier EffectiveArea = new ResultIdentifier(EFFECTIVE_AREA);
        public static readonly ResultIdentifier EffectiveAvgFluence = new ResultIdentifier(EFFECTIVE_AVG_FLUENCE);
        public static readonly ResultIdentifier EffectiveAvgFluencePe = new ResultIdentifier(EFFECTIVE_AVG_FLUENCE_PE);
        public static readonly ResultIdentifier FlatnessFactor = new ResultIdentifier(FLATNESS_FACTOR);
        public static readonly ResultIdentifier Fractional = new ResultIdentifier(FRACTIONAL);
        public static readonly ResultIdentifier Uniformity = new ResultIdentifier(UNIFORMITY);
        public static readonly ResultIdentifier PlateauUniformity = new ResultIdentifier(PLATEAU_UNIFORMITY);
        public static readonly ResultIdentifier EdgeSteepness = new ResultIdentifier(EDGE_STEEPNESS);
        /// <summary>
        /// The casing of these names, such as D4sigma and D4sigma1dX, follows the PascalCase
        /// conversion of the constant rather than the literal's "d4Sigma".
        /// </summary>
        public static readonly ResultIdentifier D4sigma = new ResultIdentifier(D4SIGMA);
        public static readonly ResultIdentifier D4sigmaX = new ResultIdentifier(D4SIGMA_X);
        public static readonly ResultIdentifier D4sigmaY = new ResultIdentifier(D4SIGMA_Y);
        public static readonly ResultIdentifier D4sigma1dX = new ResultIdentifier(D4SIGMA_1D_X);
        public static readonly ResultIdentifier D4sigma1dY = new ResultIdentifier(D4SIGMA_1D_Y);
        public static readonly ResultIdentifier PercentInAperture = new ResultIdentifier(PERCENT_IN_APERTURE);
        public static readonly ResultIdentifier CrossSectionArea = new ResultIdentifier(CROSS_SECTION_AREA);
        public static readonly ResultIdentifier Efficiency = new ResultIdentifier(EFFICIENCY);
        public static readonly ResultIdentifier CursorToCrosshair = new ResultIdentifier(CURSOR_TO_CROSSHAIR);
        public static readonly ResultIdentifier CentroidToCrosshair = new ResultIdentifier(CENTROID_TO_CROSSHAIR);
        public static readonly ResultIdentifier BitsPerPixel = new ResultIdentifier(BITS_PER_PIXEL);
        public static readonly ResultIdentifier Comment = new ResultIdentifier(COMMENT);
        public static readonly ResultIdentifier Gamma = new ResultIdentifier(GAMMA);
        public static readonly ResultIdentifier Width = new ResultIdentifier(WIDTH);
        public static readonly ResultIdentifier Height = new ResultIdentifier(HEIGHT);
        public static readonly ResultIdentifier FrameId = new ResultIdentifier(FRAME_ID);
        public static readonly ResultIdentifier Exposure = new ResultIdentifier(EXPOSURE);
        public static readonly ResultIdentifier Gain = new ResultIdentifier(GAIN);
        public static readonly ResultIdentifier BlackLevel = new ResultIdentifier(BLACK_LEVEL);
        public static readonly ResultIdentifier Multitap = new ResultIdentifier(MULTITAP);
        public static readonly ResultIdentifier CameraTemperature = new ResultIdentifier(CAMERA_TEMPERATURE);
        public static readonly ResultIdentifier CameraModel = new ResultIdentifier(CAMERA_MODEL);
        public static readonly ResultIdentifier CameraSn = new ResultIdentifier(CAMERA_SN);
        public static readonly ResultIdentifier OffsetX = new ResultIdentifier(OFFSET_X);
        public static readonly ResultIdentifier OffsetY = new ResultIdentifier(OFFSET_Y);
        public static readonly ResultIdentifier Timestamp = new ResultIdentifier(TIMESTAMP);
        public static readonly ResultIdentifier Binning = new ResultIdentifier(BINNING);
        public static readonly ResultIdentifier PixelPitch = new ResultIdentifier(PIXEL_PITCH);
        public static readonly ResultIdentifier GaussCentroidX = new ResultIdentifier(GAUSS_CENTROID_X);
        public static readonly ResultIdentifier GaussCentroidY = new ResultIdentifier(GAUSS_CENTROID_Y);
        public static readonly ResultIdentifier DeltaCentroidX = new ResultIdentifier(DELTA_CENTROID_X);
        public static readonly ResultIdentifier DeltaCentroidY = new ResultIdentifier(DELTA_CENTROID_Y);
        /// <summary>
        /// DgX and DgY wrap the "gaussianWidth_XM_" and "gaussianWidth_Ym_" literals.
        /// </summary>
        public static readonly ResultIdentifier DgX = new ResultIdentifier(DG_X);
        public static readonly ResultIdentifier DgY = new ResultIdentifier(DG_Y);
        public static readonly ResultIdentifier GoodnessOfFit = new ResultIdentifier(GOODNESS_OF_FIT);
        public static readonly ResultIdentifier RoughnessOfFit = new ResultIdentifier(ROUGHNESS_OF_FIT);
        public static readonly ResultIdentifier GaussHeightZg = new ResultIdentifier(GAUSS_HEIGHT_ZG);
        public static readonly ResultIdentifier GaussHeightZgPe = new ResultIdentifier(GAUSS_HEIGHT_ZG_PE);
        public static readonly ResultIdentifier DeltaCentroid = new ResultIdentifier(DELTA_CENTROID);
        public static readonly ResultIdentifier Divergence = new ResultIdentifier(DIVERGENCE);
        public static readonly ResultIdentifier DivergenceX = new ResultIdentifier(DIVERGENCE_X);
        public static readonly ResultIdentifier DivergenceY = new ResultIdentifier(DIVERGENCE_Y);
        /// <summary>
        /// Orientation wraps "Orientation_DoesNotForceOffAxis", while OrientationForcesOffaxis
        /// further down wraps the plain "orientation".
        /// </summary>
        public static readonly ResultIdentifier Orientation = new ResultIdentifier(ORIENTATION);
        public static readonly ResultIdentifier Ellipticity = new ResultIdentifier(ELLIPTICITY);
        public static readonly ResultIdentifier Eccentricity = new ResultIdentifier(ECCENTRICITY);
        public static readonly ResultIdentifier OrientationForcesOffaxis = new ResultIdentifier(ORIENTATION_FORCES_OFFAXIS);
        public static readonly ResultIdentifier EllipticityForcesOffaxis = new ResultIdentifier(ELLIPTICITY_FORCES_OFFAXIS);
        public static readonly ResultIdentifier EccentricityForcesOffaxis = new ResultIdentifier(ECCENTRICITY_FORCES_OFFAXIS);
        public static readonly ResultIdentifier FlatnessFactor1dX = new ResultIdentifier(FLATNESS_FACTOR_1D_X);
        public static readonly ResultIdentifier FlatnessFactor1dY = new ResultIdentifier(FLATNESS_FACTOR_1D_Y);
        public static readonly ResultIdentifier EffectiveArea1dX = new ResultIdentifier(EFFECTIVE_AREA_1D_X);
        public static readonly ResultIdentifier EffectiveArea1dY = new ResultIdentifier(EFFECTIVE_AREA_1D_Y);
        public static readonly ResultIdentifier Effective1dX = new ResultIdentifier(EFFECTIVE_1D_X);
        public static readonly ResultIdentifier Effective1dXPe = new ResultIdentifier(EFFECTIVE_1D_X_PE);
        public static readonly ResultIdentifier Effective1dY = new ResultIdentifier(EFFECTIVE_1D_Y);
        public static readonly ResultIdentifier Effective1dYPe = new ResultIdentifier(EFFECTIVE_1D_Y_PE);
        public static readonly ResultIdentifier EffectiveAvgFluence1dX = new ResultIdentifier(EFFECTIVE_AVG_FLUENCE_1D_X);
        public static readonly ResultIdentifier EffectiveAvgFluence1dY = new ResultIdentifier(EFFECTIVE_AVG_FLUENCE_1D_Y);
        public static readonly ResultIdentifier Fractional1dX = new ResultIdentifier(FRACTIONAL_1D_X);
        public static readonly ResultIdentifier Fractional1dY = new ResultIdentifier(FRACTIONAL_1D_Y);
        public static readonly ResultIdentifier EdgeSteepness1dX = new ResultIdentifier(EDGE_STEEPNESS_1D_X);
        public static readonly ResultIdentifier EdgeSteepness1dY = new ResultIdentifier(EDGE_STEEPNESS_1D_Y);
        public static readonly ResultIdentifier Uniformity1dX = new ResultIdentifier(UNIFORMITY_1D_X);
        public static readonly ResultIdentifier Uniformity1dY = new ResultIdentifier(UNIFORMITY_1D_Y);
        public static readonly ResultIdentifier PlateauUniformity1dX = new ResultIdentifier(PLATEAU_UNIFORMITY_1D_X);
        public static readonly ResultIdentifier PlateauUniformity1dY = new ResultIdentifier(PLATEAU_UNIFORMITY_1D_Y);
        public static readonly ResultIdentifier GaussHeightZg1dX = new ResultIdentifier(GAUSS_HEIGHT_ZG_1D_X);
        public static readonly ResultIdentifier GaussHeightZg1dPeX = new ResultIdentifier(GAUSS_HEIGHT_ZG_1D_PE_X);
        public static readonly ResultIdentifier GaussHeightZg1dY = new ResultIdentifier(GAUSS_HEIGHT_ZG_1D_Y);
        public static readonly ResultIdentifier GaussHeightZg1dPeY = new ResultIdentifier(GAUSS_HEIGHT_ZG_1D_PE_Y);
        public static readonly ResultIdentifier Dg1dX = new ResultIdentifier(DG_1D_X);
        public static readonly ResultIdentifier Dg1dY = new ResultIdentifier(DG_1D_Y);
        public static readonly ResultIdentifier GaussCentroid1dX = new ResultIdentifier(GAUSS_CENTROID_1D_X);
        public static readonly ResultIdentifier GaussCentroid1dY = new ResultIdentifier(GAUSS_CENTROID_1D_Y);
        public static readonly ResultIdentifier DeltaCentroid1dX = new ResultIdentifier(DELTA_CENTROID_1D_X);
        public static readonly ResultIdentifier DeltaCentroid1dY = new ResultIdentifier(DELTA_CENTROID_1D_Y);
        public static readonly ResultIdentifier GoodnessOfFit1dX = new ResultIdentifier(GOODNESS_OF_FIT_1D_X);
        public static readonly ResultIdentifier GoodnessOfFit1dY = new ResultIdentifier(GOODNESS_OF_FIT_1D_Y);
        public static readonly ResultIdentifier RoughnessOfFit1dX = new ResultIdentifier(ROUGHNESS_OF_FIT_1D_X);
        public static readonly ResultIdentifier RoughnessOfFit1dY = new ResultIdentifier(ROUGHNESS_OF_FIT_1D_Y);
        /// <summary>
        /// KnifeEdgeTotalsX and KnifeEdgeTotalsXCentroidIndex wrap two literals where the first is
        /// a prefix of the second.
        /// </summary>
        public static readonly ResultIdentifier KnifeEdgeTotalsX = new ResultIdentifier(KNIFE_EDGE_TOTALS_X);
        public static readonly ResultIdentifier KnifeEdgeTotalsY = new ResultIdentifier(KNIFE_EDGE_TOTALS_Y);
        public static readonly ResultIdentifier KnifeEdgeTotalsXCentroidIndex = new ResultIdentifier(KNIFE_EDGE_TOTALS_X_CENTROID_INDEX);
        public static readonly ResultIdentifier KnifeEdgeTotalsYCentroidIndex = new ResultIdentifier(KNIFE_EDGE_TOTALS_Y_CENTROID_INDEX);
        public static readonly ResultIdentifier SigmaX2OnAxis = new ResultIdentifier(SIGMA_X2_ON_AXIS);
        public static readonly ResultIdentifier SigmaY2OnAxis = new ResultIdentifier(SIGMA_Y2_ON_AXIS);
        public static readonly ResultIdentifier SigmaXyOnAxis = new ResultIdentifier(SIGMA_XY_ON_AXIS);
        public static readonly ResultIdentifier BeamWidth = new ResultIdentifier(BEAM_WIDTH);
        public static readonly ResultIdentifier BeamWidthX = new ResultIdentifier(BEAM_WIDTH_X);
        public static readonly ResultIdentifier BeamWidthY = new ResultIdentifier(BEAM_WIDTH_Y);
        public static readonly ResultIdentifier BeamTotal = new ResultIdentifier(BEAM_TOTAL);
        public static readonly ResultIdentifier BeamTotalLegacy = new ResultIdentifier(BEAM_TOTAL_LEGACY);
        public static readonly ResultIdentifier PercentTotalClip = new ResultIdentifier(PERCENT_TOTAL_CLIP);
        public static readonly ResultIdentifier PercentTotalClipBeamWidthBasis = new ResultIdentifier(PERCENT_TOTAL_CLIP_BEAM_WIDTH_BASIS);
        public static readonly ResultIdentifier OrientationIso = new ResultIdentifier(ORIENTATION_ISO);
        public static readonly ResultIdentifier OrientationLegacy = new ResultIdentifier(ORIENTATION_LEGACY);
        /// <summary>
        /// Shift wraps the one-word literal "Shift", which has no prefix or suffix tying it to any
        /// group.
        /// </summary>
        public static readonly ResultIdentifier Shift = new ResultIdentifier(SHIFT);
        public static readonly ResultIdentifier GaussData = new ResultIdentifier(GAUSS_DATA);
        public static readonly ResultIdentifier GaussData1dX = new ResultIdentifier(GAUSS_DATA_1D_X);
        public static readonly ResultIdentifier GaussData1dY = new ResultIdentifier(GAUSS_DATA_1D_Y);
        public static readonly ResultIdentifier TophatClip = new ResultIdentifier(TOPHAT_CLIP);
        public static readonly ResultIdentifier TophatClip1dX = new ResultIdentifier(TOPHAT_CLIP_1D_X);
        public static readonly ResultIdentifier TophatClip1dY = new ResultIdentifier(TOPHAT_CLIP_1D_Y);
        public static readonly ResultIdentifier CursorData1d = new ResultIdentifier(CURSOR_DATA_1D);
        /// <summary>
        /// The 1D peak, minimum and total identifiers wrap keys that are separate from the Peak,
        /// Min and Total fields declared near the top of this block.
        /// </summary>
        public static readonly ResultIdentifier Peak1dX = new ResultIdentifier(PEAK_1D_X);
        public static readonly ResultIdentifier Peak1dY = new ResultIdentifier(PEAK_1D_Y);
        public static readonly ResultIdentifier Min1dX = new ResultIdentifier(MIN_1D_X);
        public static readonly ResultIdentifier Min1dY = new ResultIdentifier(MIN_1D_Y);
        public static readonly ResultIdentifier Total1dX = new ResultIdentifier(TOTAL_1D_X);
        public static readonly ResultIdentifier Total1dY = new ResultIdentifier(TOTAL_1D_Y);
        public static readonly ResultIdentifier Centroid1dX = new ResultIdentifier(CENTROID_1D_X);
        public static readonly ResultIdentifier Centroid1dY = new ResultIdentifier(CENTROID_1D_Y);
        public static readonly ResultIdentifier BeamWidth1dX = new ResultIdentifier(BEAM_WIDTH_1D_X);
        public static readonly ResultIdentifier BeamWidth1dY = new ResultIdentifier(BEAM_WIDTH_1D_Y);
        public static readonly ResultIdentifier CentroidPositionPoint = new ResultIdentifier(CENTROID_POSITION_POINT);
        public static readonly ResultIdentifier PeakPositionPoint = new ResultIdentifier(PEAK_POSITION_POINT);
        /// <summary>
        /// StatisticMin wraps "Min", not the "powerEnergyMin" key held by the Min field.
        /// </summary>
        public static readonly ResultIdentifier StatisticMin = new ResultIdentifier(STATISTIC_MIN);
        public static readonly ResultIdentifier StatisticMax = new ResultIdentifier(STATISTIC_MAX);
        public static readonly ResultIdentifier StatisticStddev = new ResultIdentifier(STATISTIC_STDDEV);
        public static readonly ResultIdentifier StatisticMean = new ResultIdentifier(STATISTIC_MEAN);
        public static readonly ResultIdentifier StatisticSamplesize = new ResultIdentifier(STATISTIC_SAMPLESIZE);
        /// <summary>
        /// Displayed is the last field, pairing with DISPLAYED, the last constant.
        /// </summary>
        public static readonly ResultIdentifier Displayed = new ResultIdentifier(DISPLAYED);
    }
}
