/*
 * Holds translation settings and picks a translator for each ResultType.
 */
namespace EvsaLix.Results.Translation
{
    public interface ITranslationProvider
    {
        TranslationSettings Settings { get;  }

        IResultValueTranslator GetTranslator(ResultType resultType);
    }
}
