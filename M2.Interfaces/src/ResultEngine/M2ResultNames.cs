/*
 * Central catalogue of result keys. Each entry is a pair: a const string that holds the key text
 * and a static readonly ResultIdentifier built from that string when the class is first
 * initialized. The const works wherever a compile-time constant is needed, such as switch cases or
 * attribute arguments, while the identifier is one shared instance. Most quantities come in X and
 * Y variants and in 01 and 02 groups.
 */
using EvsaLix.Results;

namespace M2.Interfaces.ResultEngine
{
    public static class M2ResultNames
    {
        /// <summary>
        /// Const strings are inlined into calling assemblies at compile time, so changing a key's
        /// text needs a rebuild of every assembly that reads the const, while code that reads the
        /// identifier field sees the new value.
        /// </summary>
        public const string M2_RUN = "m2Run";
        /// <summary>
        /// Static readonly, so it is built once from M2_RUN during type initialization and cannot
        /// be reassigned afterwards.
        /// </summary>
        public static readonly ResultIdentifier M2Run = new ResultIdentifier(M2_RUN);

        /// <summary>
        /// A key distinct from m2Run, so the run with outliers removed is identified apart from the
        /// full run.
        /// </summary>
        public const string M2_RUN_OUTLIERS_REMOVED = "m2RunOutliersRemoved";
        public static readonly ResultIdentifier M2RunOutliersRemoved = new ResultIdentifier(M2_RUN_OUTLIERS_REMOVED);

        /// <summary>
        /// The 01 group on the X axis: z01X, w01X, theta01X and rayleigh01X; the Y block that
        /// follows mirrors it, with keys ending in Y.
        /// </summary>
        public const string Z01_X = "z01X";
        public static readonly ResultIdentifier Z01X = new ResultIdentifier(Z01_X);

        public const string W01_X = "w01X";
        public static readonly ResultIdentifier W01X = new ResultIdentifier(W01_X);

        public const string THETA01_X = "theta01X";
        public static readonly ResultIdentifier Theta01X = new ResultIdentifier(THETA01_X);

        public const string RAYLEIGH01_X = "rayleigh01X";
        public static readonly ResultIdentifier Rayleigh01X = new ResultIdentifier(RAYLEIGH01_X);

        public const string Z01_Y = "z01Y";
        public static readonly ResultIdentifier Z01Y = new ResultIdentifier(Z01_Y);

        public const string W01_Y = "w01Y";
        public static readonly ResultIdentifier W01Y = new ResultIdentifier(W01_Y);

        public const string THETA01_Y = "theta01Y";
        public static readonly ResultIdentifier Theta01Y = new ResultIdentifier(THETA01_Y);

        public const string RAYLEIGH01_Y = "rayleigh01Y";
        public static readonly ResultIdentifier Rayleigh01Y = new ResultIdentifier(RAYLEIGH01_Y);

        /// <summary>
        /// The 02 group repeats the 01 layout for each axis and adds a wf02 entry, which the 01
        /// group does not have.
        /// </summary>
        public const string Z02_X = "z02X";
        public static readonly ResultIdentifier Z02X = new ResultIdentifier(Z02_X);

        public const string W02_X = "w02X";
        public static readonly ResultIdentifier W02X = new ResultIdentifier(W02_X);

        public const string Wf02_X = "wf02X";
        public static readonly ResultIdentifier Wf02X = new ResultIdentifier(Wf02_X);

        public const string THETA02_X = "theta02X";
        public static readonly ResultIdentifier Theta02X = new ResultIdentifier(THETA02_X);

        public const string RAYLEIGH02_X = "rayleigh02X";
        public static readonly ResultIdentifier Rayleigh02X = new ResultIdentifier(RAYLEIGH02_X);

        public const string Z02_Y = "z02Y";
        public static readonly ResultIdentifier Z02Y = new ResultIdentifier(Z02_Y);

        public const string W02_Y = "w02Y";
        public static readonly ResultIdentifier W02Y = new ResultIdentifier(W02_Y);

        public const string Wf02_Y = "wf02Y";
        public static readonly ResultIdentifier Wf02Y = new ResultIdentifier(Wf02_Y);

        public const string THETA02_Y = "theta02Y";
        public static readonly ResultIdentifier Theta02Y = new ResultIdentifier(THETA02_Y);

        public const string RAYLEIGH02_Y = "rayleigh02Y";
        public static readonly ResultIdentifier Rayleigh02Y = new ResultIdentifier(RAYLEIGH02_Y);

        /// <summary>
        /// The per-axis entries here are not strictly ordered by axis; reordering the const pairs
        /// changes nothing, because each identifier depends only on its own const.
        /// </summary>
        public const string M2_X = "m2X";
        public static readonly ResultIdentifier M2X = new ResultIdentifier(M2_X);

        public const string BPP_X = "bppX";
        public static readonly ResultIdentifier BppX = new ResultIdentifier(BPP_X);

        public const string M2_Y = "m2Y";
        public static readonly ResultIdentifier M2Y = new ResultIdentifier(M2_Y);

        public const string K_X = "kX";
        public static readonly ResultIdentifier KX = new ResultIdentifier(K_X);

        public const string K_Y = "kY";
        public static readonly ResultIdentifier KY = new ResultIdentifier(K_Y);

        public const string ZLOCATION = "zLocation";
        public static readonly ResultIdentifier Zlocation = new ResultIdentifier(ZLOCATION);

        public const string BPP_Y = "bppY";
        public static readonly ResultIdentifier BppY = new ResultIdentifier(BPP_Y);

        /// <summary>
        /// Astigmatism, signed astigmatism and asymmetry each have 01 and 02 keys but no axis
        /// suffix.
        /// </summary>
        public const string ASTIGMATISM01 = "astigmatism01";
        public static readonly ResultIdentifier Astigmatism01 = new ResultIdentifier(ASTIGMATISM01);

        public const string ASTIGMATISM02 = "astigmatism02";
        public static readonly ResultIdentifier Astigmatism02 = new ResultIdentifier(ASTIGMATISM02);

        public const string SIGNEDASTIGMATISM01 = "signedAstigmatism01";
        public static readonly ResultIdentifier Signedastigmatism01 = new ResultIdentifier(SIGNEDASTIGMATISM01);

        public const string SIGNEDASTIGMATISM02 = "signedAstigmatism02";
        public static readonly ResultIdentifier Signedastigmatism02 = new ResultIdentifier(SIGNEDASTIGMATISM02);

        public const string ASYMMETRY01 = "asymmetry01";
        public static readonly ResultIdentifier Asymmetry01 = new ResultIdentifier(ASYMMETRY01);

        public const string ASYMMETRY02 = "asymmetry02";
        public static readonly ResultIdentifier Asymmetry02 = new ResultIdentifier(ASYMMETRY02);

        public const string COMPUTEFOCALWIDTH = "computeFocalWidth";
        public static readonly ResultIdentifier Computefocalwidth = new ResultIdentifier(COMPUTEFOCALWIDTH);

        /// <summary>
        /// The field name carries no axis, but its key text is m2FitWidthsLaserX; code that builds
        /// identifiers from strings has to use that exact text.
        /// </summary>
        public const string CAUSTIC_FIT_WIDTHS_LASER = "m2FitWidthsLaserX";
        public static readonly ResultIdentifier CausticFitWidthsLaser = new ResultIdentifier(CAUSTIC_FIT_WIDTHS_LASER);

        /// <summary>
        /// The realtime keys begin with a capital letter, unlike the camelCase keys above, and
        /// cover only theta01 and M2 on each axis.
        /// </summary>
        public const string REALTIME_THETA01_X = "RealTimeTheta01X";
        public static readonly ResultIdentifier RealtimeTheta01X = new ResultIdentifier(REALTIME_THETA01_X);

        public const string REALTIME_THETA01_Y = "RealTimeTheta01Y";
        public static readonly ResultIdentifier RealtimeTheta01Y = new ResultIdentifier(REALTIME_THETA01_Y);

        public const string REALTIME_M2_X = "RealTimeM2X";
        public static readonly ResultIdentifier RealtimeM2X = new ResultIdentifier(REALTIME_M2_X);

        public const string REALTIME_M2_Y = "RealTimeM2Y";
        public static readonly ResultIdentifier RealtimeM2Y = new ResultIdentifier(REALTIME_M2_Y);

        public const string SEQUENCE_ID = "SequenceID";
        public static readonly ResultIdentifier SequenceId = new ResultIdentifier(SEQUENCE_ID);

        /// <summary>
        /// FRAME_DATA and ASTIGMATIC_TYPE are plain static fields, not const; static initializers
        /// run in textual order, so each string must stay above the identifier built from it, or
        /// that identifier would be built from null.
        /// </summary>
        public static string FRAME_DATA = "FrameData";
        public static readonly ResultIdentifier FrameData = new ResultIdentifier(FRAME_DATA);

        /// <summary>
        /// This key text contains a space, and it is the only one in the class that does.
        /// </summary>
        public static string ASTIGMATIC_TYPE = "Astigmatic Type";
        public static readonly ResultIdentifier AstigmaticType = new ResultIdentifier(ASTIGMATIC_TYPE);

        /// <summary>
        /// The remaining entries return to the const-plus-identifier form, with X and Y keys for
        /// focal length and Z fixture correction.
        /// </summary>
        public const string EXTREMAL_ELLIPTICITY = "extremalEllipticity";
        public static readonly ResultIdentifier ExtremalEllipticity = new ResultIdentifier(EXTREMAL_ELLIPTICITY);

        public const string CIRCULARITY = "circularity";
        public static readonly ResultIdentifier Circularity = new ResultIdentifier(CIRCULARITY);

        public const string FOCAL_LENGTH_X = "focalLengthX";
        public static readonly ResultIdentifier FocalLengthX = new ResultIdentifier(FOCAL_LENGTH_X);

        public const string FOCAL_LENGTH_Y = "focalLengthY";
        public static readonly ResultIdentifier FocalLengthY = new ResultIdentifier(FOCAL_LENGTH_Y);

        public const string Z_FIXTURE_CORRECTION_X = "zFixtureCorrectionX";
        public static readonly ResultIdentifier ZFixtureCorrectionX = new ResultIdentifier(Z_FIXTURE_CORRECTION_X);

        public const string Z_FIXTURE_CORRECTION_Y = "zFixtureCorrectionY";
        public static readonly ResultIdentifier ZFixtureCorrectionY = new ResultIdentifier(Z_FIXTURE_CORRECTION_Y);

        public const string M2_ORIENTATION = "m2Orientation";
        public static readonly ResultIdentifier M2Orientation = new ResultIdentifier(M2_ORIENTATION);
    }
}
