/*
 * Kinds of result values, each with an explicit number; NONE is zero and the rest run from 1 to 24
 * without gaps. ITranslationProvider.GetTranslator selects a translator by this type.
 */
namespace EvsaLix.Results
{
    public enum ResultType
    {
        // do not change the numbers!!!

        NONE = 0,
        POWER = 1,
        PE = 2,
        FLUENCE = 3,
        COORD_X = 4,
        COORD_Y = 5,
        DEGREES = 6,
        ANGLE = 7,
        PERCENT = 8,
        PE_PERCENT = 9,
        DISTANCE = 10,
        LENGTH = 11,
        LENGTH_NOT_SCALED = 12,
        AREA = 13,
        INT = 14,
        DATE_TIME = 15,
        OBJECT = 16,
        STERADIAN = 17,
        BPP = 18,
        INTENSITY = 19,
        EXPOSURE = 20,
        GAIN = 21,
        BLACKLEVEL = 22,
        WAVELENGTH = 23,
        TEMPERATURE = 24
    }
}
