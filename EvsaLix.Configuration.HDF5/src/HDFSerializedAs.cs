/*
 * Labels the storage forms a serialized value can take in HDF5.
 */
namespace EvsaLix.Configuration.HDF5
{
    public enum HDFSerializedAs
    {
        BLOB,

        XML,

        STRING,

        INTEGER,

        UNKNOWN,

        ARRAY,

        SCALAR,

        SPAN,

        SURROGATE
    }
}
