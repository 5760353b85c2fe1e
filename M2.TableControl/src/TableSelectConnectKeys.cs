/*
 * Holds the key under which the connected table descriptor is persisted.
 */
namespace M2.TableControl
{
    public static class TableSelectConnectKeys
    {
        public const string TInfo = nameof(TInfo);
    }
}
