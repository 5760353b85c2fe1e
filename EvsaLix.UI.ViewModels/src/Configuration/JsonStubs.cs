using Newtonsoft.Json;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// Contains basic, default stubs for use with implementations of <see cref="IStateSubscribable"/>
    /// that use JSON to persist data.
    /// </summary>
    public static class JsonStubs<T> where T : class, new()
    {
        /// <summary>
        /// The stub to call letting a value from JSON down such that it's the right type.
        /// </summary>
        public static readonly System.Func<object, T> FromJson = val =>
        {
            // Anything other than a non-blank string, such as null, whitespace or an already typed
            // object, yields null instead of an attempt to parse.
            if (val is string json && !string.IsNullOrWhiteSpace(json))
            {
                // JSON nulls are skipped rather than assigned, so members keep the values set by
                // the parameterless constructor.
                return JsonConvert.DeserializeObject<T>(
                    json,
                    new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore});
            }

            return default;
        };
    }
}
