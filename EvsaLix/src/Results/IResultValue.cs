/*
 * A discriminated result value identified by ResultValueIdentifier, with a nullable ISO flag and
 * an ISO reference; the covariant generic form retypes Value as T.
 */
using EvsaLix.Configuration;

namespace EvsaLix.Results
{
    public interface IResultValue : IDiscriminatedType
    {
        ResultValueIdentifier ResultValueIdentifier { get; }
        object Value { get; }
        bool? IsIso { get; }
        IsoReference IsoReference { get; }
    }

    public interface IResultValue<out T>: IResultValue
    {
        new T Value { get; }
    }
}
