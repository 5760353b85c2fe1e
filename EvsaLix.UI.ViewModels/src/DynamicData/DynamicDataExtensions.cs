/*
 * Adds Match helpers to DynamicData's Optional that run one delegate for a present value and
 * another for an absent one, in synchronous and ValueTask forms. Every overload rejects a null
 * some delegate up front, even when the optional is empty.
 */
using DynamicData.Kernel;
using System;
using System.Threading.Tasks;

namespace DynamicData
{
    public static class DynamicDataExtensions
    {
        /// <summary>
        /// none is optional here; an empty optional with no none does nothing.
        /// </summary>
        public static void Match<T>(this Optional<T> optional, Action<T> some, Action none = default)
        {
            if (some == null)
            {
                throw new ArgumentNullException(nameof(some));
            }

            if (optional.HasValue)
            {
                some(optional.Value);
            }
            else
            {
                none?.Invoke();
            }
        }

        /// <summary>
        /// Both delegates are required because the result must come from one of them.
        /// </summary>
        public static TResult Match<TOption, TResult>(this Optional<TOption> optional, Func<TOption, TResult> some, Func<TResult> none)
        {
            if (some == null)
            {
                throw new ArgumentNullException(nameof(some));
            }

            if (none == null)
            {
                throw new ArgumentNullException(nameof(none));
            }

            if (optional.HasValue)
            {
                return some(optional.Value);
            }
            else
            {
                return none();
            }
        }

        /// <summary>
        /// When the optional is empty and none is null, a default ValueTask is returned, which is
        /// already completed.
        /// </summary>
        public static ValueTask Match<T>(this Optional<T> optional, Func<T, ValueTask> some, Func<ValueTask> none = default)
        {
            if (some == null)
            {
                throw new ArgumentNullException(nameof(some));
            }

            if (optional.HasValue)
            {
                return some(optional.Value);
            }
            else if (none != null)
            {
                return none();
            }
            return new ValueTask();
        }

        /// <summary>
        /// Returns the chosen delegate's ValueTask as is without awaiting it, so errors inside an
        /// async delegate surface when the caller awaits.
        /// </summary>
        public static ValueTask<TResult> Match<TOption, TResult>(this Optional<TOption> optional, Func<TOption, ValueTask<TResult>> some, Func<ValueTask<TResult>> none)
        {
            if (some == null)
            {
                throw new ArgumentNullException(nameof(some));
            }

            if (none == null)
            {
                throw new ArgumentNullException(nameof(none));
            }

            if (optional.HasValue)
            {
                return some(optional.Value);
            }
            else
            {
                return none();
            }
        }
    }
}
