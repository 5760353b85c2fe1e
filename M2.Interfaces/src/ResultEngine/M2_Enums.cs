/*
 * Shared naming for the result engine: string constants for settings groups and setting keys, plus
 * enums that name component interfaces, statistic state, frame-capture status and persisted state.
 */
namespace M2.Interfaces.ResultEngine
{
	public static class M2GroupNames
	{
		public const string AFTER_LENS = "afterLens";
		public const string LASER = "laser";
		public const string REAL_TIME = "realTime";
		public const string FRAME = "frame";
		public const string POSITIONAL_STABILITY = "positionalStability";
		public const string HARDWARE_SETTINGS = "hardwareSettings";
	}

	/// <summary>
	/// The values mix casing, such as focallength beside backFocallength, so use these constants
	/// instead of retyping the strings.
	/// </summary>
	public static class M2SettingsNames
	{
		public const string ZLENS = "zlens";
		public const string ZFIX = "zfix";
		public const string ZCAM = "zcam";
		public const string FOCALLENGTH = "focallength";
		public const string CALIBRATION_FOCALLENGTH = "calibrationfocallength";
		public const string BACKFOCALLENGTH = "backFocallength";
		public const string CENTERTHICKNESS = "centerthickness";
		public const string LENSMATERIAL = "lensMaterial";
		public const string CALIBRATIONWAVELENGTH = "calibrationwavelength";
		public const string LASER_MODEL = "laserModel";
		public const string LASER_SERIAL_NUMBER = "laserSerialNumber";
		public const string LASER_WAVELENGTH = "laserWavelength";
		public const string LASER_LOCATION = "laserLocation";
		public const string TABLE_SERIAL_NUMBER = "tableSerialNumber";
		public const string SOURCE_NAME = "sourceName";
		public const string SOURCE_SERIAL_NUMBER = "sourceSerialNumber";

		public const string BEAMSQUARED_MODEL = "beamsquaredModel";
	}

	/// <summary>
	/// Name of interfaces implemented by components in this module
	/// </summary>
	public enum M2ResultEngineInterfaces
	{
		/// <summary>
		/// Members take implicit values from zero in declaration order, so inserting or reordering
		/// one shifts the number of every member after it.
		/// </summary>
		RUN_MANAGER,
		FRAME_ANALYZER,
		MANUAL_AUTO_APERTURE,
		FOUR_CUTS_ZGENERATOR,
		AUTOMATIC_ZGENERATOR,
		TABLE_ZGENERATOR,
		CURVE_FIT_NOTIFIER,
		ATTENUATION_MANAGER,
		ULTRACAL_VERIFIER,
		FRAME_CAPTURE,
		FRAME_BUFFER,
		TABLE_CONTROLS,
		BEAM_BLOCKER,
		FRAME_LIST_MONITOR,
		REAL_TIME_M2,
		FRAME_BUFFER_PLAYBACK_CONFIGURATOR,
		ATTENUATION_PREDICTOR,
		LENS_CHECKER,
		CURVE_ESTIMATOR,
		CURVE_FITTER,
		AUTO_POINT_GENERATOR,
		AUTO_POINT_DISTRIBUTOR,
		ULTRACAL_LIVEMODE,
		SIMULATOR_AUTO_RUN_CONFIGURER,
		FITTED_DIVERGENCE,
	}

	public enum M2MasterStatisticStateNames
	{
		MODE,
		RUN_COUNT,
		TIME,
		RESET_ON_NEW_MULTIRUN,
	}

	/// <summary>
	/// The same implicit zero-based numbering applies here, so CANDIDATE_FRAME_AVAILABLE is the
	/// enum's default value.
	/// </summary>
	public enum M2FrameCaptureStatuses
	{
		CANDIDATE_FRAME_AVAILABLE,
		RUNNING,
		STOPPED,
	}

	public enum M2ResultPersistentState
	{
		/// <summary>
		/// These names are spelled differently from M2ResultEngineInterfaces, for example
		/// AUTOMATIC_Z_GENERATOR against AUTOMATIC_ZGENERATOR, so one enum's names cannot be parsed
		/// as the other's.
		/// </summary>
		AUTOMATIC_Z_GENERATOR,
		FOUR_CUTS_ZGENERATOR,
		TABLE_ZGENERATOR,
		FRAME_ANALYZER,
		RUN_MANAGER,
	}
}
