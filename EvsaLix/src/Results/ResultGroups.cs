/*
 * String names of result groups; Power/Energy contains a slash, so these names are not
 * identifier-safe.
 */
namespace EvsaLix.Results
{
    public static class ResultGroups
    {
        public const string Spatial = "Spatial";
        public const string ScanInfo = "ScanInfo";
        public const string PowerEnergy = "Power/Energy";
        public const string Other = "Other";
    }
}
