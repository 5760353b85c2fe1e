/*
 * Fixed calculation-setting keys, each pairing a stored key string with the value type it holds.
 */
using EvsaLix.Results;

namespace Fenreria.Shared
{
    /// <summary>
    /// Setting keys shared by the measurement programs. The key string is the stored identity.
    /// </summary>
    public static class ReservedProgrammableSettings
    {
        /// <summary>
        /// Changing a key string changes which stored setting the key refers to, so the strings
        /// must stay as they are, including their mixed casing.
        /// </summary>
        public static readonly CalculationSettingKey<double> WAVELENGTH = new CalculationSettingKey<double>("laserWavelength");
        public static readonly CalculationSettingKey<double> FOCALLENGTH = new CalculationSettingKey<double>("focallength");
        public static readonly CalculationSettingKey<double> LASERLOCATION = new CalculationSettingKey<double>("laserLocation");
        public static readonly CalculationSettingKey<double> FOCALSHIFT = new CalculationSettingKey<double>("focalshift");
        public static readonly CalculationSettingKey<double> STEPSIZE = new CalculationSettingKey<double>("stepsize");
        /// <summary>
        /// These three keys hold strings, while the keys above hold doubles.
        /// </summary>
        public static readonly CalculationSettingKey<string> LASERMODEL = new CalculationSettingKey<string>("laserModel");
        public static readonly CalculationSettingKey<string> SERIALNUMBER = new CalculationSettingKey<string>("laserSerialNumber");
        public static readonly CalculationSettingKey<string> COMMENT = new CalculationSettingKey<string>("comment");
        /// <summary>
        /// A bool key. The two keys after it are doubles whose names extend its key string.
        /// </summary>
        public static readonly CalculationSettingKey<bool> FOURCUTS = new CalculationSettingKey<bool>("fourcuts");
        public static readonly CalculationSettingKey<double> FOURCUTSZ0X = new CalculationSettingKey<double>("fourcutsz0x");
        public static readonly CalculationSettingKey<double> FOURCUTSZ0Y = new CalculationSettingKey<double>("fourcutsz0y");
    }
}
