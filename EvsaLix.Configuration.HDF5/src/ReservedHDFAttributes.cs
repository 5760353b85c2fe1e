/*
 * Names of the string attributes reserved for a value's assembly and type, its surrogate's
 * assembly and type, and its serialized form.
 */
namespace EvsaLix.Configuration.HDF5
{
    public static class ReservedHDFAttributes
    {
        public const string ASSEMBLY_ATTRIBUTE = "Assembly";

        public const string TYPE_ATTRIBUTE = "Type";

        public const string SURROGATE_ASSEMBLY_ATTRIBUTE = "SurrogateAssembly";

        public const string SURROGATE_TYPE_ATTRIBUTE = "SurrogateType";

        public const string SERIALIZED_AS_ATTRIBUTE = "SerializedAs";
    }
}
