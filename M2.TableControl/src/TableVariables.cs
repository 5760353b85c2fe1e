/*
 * Names the integer identifiers of table variables, grouped into revision and serial data, rail
 * homing counters, Z values, and camera and corrective parameters.
 */
namespace M2.TableControl
{
    public class TableVariables
    {
        public const int TableRev = 32;
        public const int SerialNumber = 33;
        public const int MMStep = 34;
        public const int ProgramVersion = 35;

        public const int RailHomeMissPositiveCount = 36;
        public const int RailHomeMissPositiveTotal = 37;
        public const int RailHomeMissNegativeCount = 38;
        public const int RailHomeMissNegativeTotal = 39;
        /// <summary>
        /// RailHomingCount is 42 and comes after ZLens and ZFix (40 and 41), so the numbers do not
        /// follow declaration order.
        /// </summary>
        public const int RailHomingCount = 42;

        public const int RailHomingReferenceSteps = 63;

        public const int ZLens = 40;
        public const int ZFix = 41;

        public const int CameraModel = 50;
        public const int CameraSerialNumber = 51;
        /// <summary>
        /// The corrective values go up by two (52, 54, 56, 58), unlike the consecutive numbers
        /// above.
        /// </summary>
        public const int CorrectiveFocalLengthX = 52;
        public const int CorrectiveFocalLengthY = 54;
        public const int CorrectiveLensDistanceX = 56;
        public const int CorrectiveLensDistanceY = 58;
    }
}
