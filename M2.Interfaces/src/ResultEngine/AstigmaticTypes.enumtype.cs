/*
 * Classifies astigmatism as none, simple or general.
 */
namespace M2.Interfaces.ResultEngine
{
    public enum AstigmaticTypes
    {
        NONE,
        SIMPLE,
        GENERAL
    }
}
