using System;

namespace System
{
    /// <summary>
    /// Extension methods that deal with exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Locates an inner exception of the specified type within an exception structure.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exception">The exception.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the exception is null.</exception>
        public static T FindInnerException<T>(this Exception exception) where T : Exception
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            // The search starts one level down, so the given exception itself is never returned,
            // even when it is a T.
            var currentException = exception.InnerException;

            // With no inner exception the loop still runs once. A null never matches T, so the
            // result is null.
            do
            {
                if (currentException is T t)
                {
                    return t;
                }

                currentException = currentException?.InnerException;
            }
            while (currentException != null);

            // Null only when no exception in the inner chain is assignable to T.
            return null;
        }
    }
}
