/*
 * A result value that holds a string. Its attribute makes MessagePack use
 * StringResultValueMessagePackFormatter for it.
 */
using JetBrains.Annotations;
using MessagePack;

namespace EvsaLix.Results
{
    [MessagePackFormatter(typeof(StringResultValueMessagePackFormatter))]
    public sealed class StringResultValue : ResultValue<string>
    {
        /// <summary>
        /// Internal, so only this assembly creates instances.
        /// </summary>
        internal StringResultValue(ResultValueIdentifier resultValueIdentifier, string value, bool? isIso = null, [CanBeNull] IsoReference isoReference = null)
            : base(resultValueIdentifier, value, isIso, isoReference)
        {
        }
    }
}
