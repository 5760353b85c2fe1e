using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Error handling helpers for HDF5
/// </summary>
public static class H5Helper
{
    /// <summary>
    /// Throws any exceptions when an HDF5 method returns a failure condition.
    /// </summary>
    /// <param name="result">The result of an HDF5 method call.</param>
    /// <returns>If no errors occur, whether the result equals 1.</returns>
    public static bool AsBoolean(long result)
    {
        // Many HDF5 calls return positive for true, zero for false and negative for failure; only
        // 1 counts as true.
        return ThrowOnError(result) == 1;
    }

    /// <summary>
    /// Checks whether an HDF5 exception or any of its inner exceptions carries the given error number.
    /// </summary>
    /// <param name="error">The major or minor error number to look for.</param>
    /// <param name="exception">The exception to inspect.</param>
    /// <returns>True if a matching error number is found.</returns>
    public static bool HasMatchingError(long error, HDF5Exception? exception)
    {
        // Ends the recursion when an inner exception is not an HDF5Exception.
        if (exception == null)
        {
            return false;
        }

        // One number is compared against both major and minor codes, so either level can match.
        if (exception.Error?.MajorNumber == error || exception.Error?.MinorNumber == error)
        {
            return true;
        }

        return exception.InnerException != null &&
               HasMatchingError(error, exception.InnerException as HDF5Exception);
    }

    /// <summary>
    /// Throws any exceptions when an HDF5 method returns a failure condition.
    /// </summary>
    /// <param name="result">The result of an HDF5 method call.</param>
    /// <returns>If no errors occur, the input result is returned.</returns>
    public static ulong ThrowOnError(ulong result)
    {
        HDF5Error? errorChain = null;

        // For unsigned results zero is the failure value, so only positive results pass.
        if (result > 0)
        {
            return result;
        }
        // HDF5 error stacks are transient so we don't keep a reference to
        // it directly; HDF5Exception will construct individual Error instances
        // from the underltying H5E.H5E.error_t objects (which are faked C structs)
        _ = H5E.walk(0, H5E.direction_t.H5E_WALK_UPWARD,
            (uint _, ref H5E.error_t error, IntPtr _) =>
            {
                // Walking upward wraps each earlier entry as the inner error of the next, so the
                // last entry visited is the outermost.
                errorChain = GetError(error, errorChain);
                // Returning 1 keeps the walk going to the end of the stack.
                return 1;
            }, IntPtr.Zero);
        // Clearing the stack keeps these entries out of later failure reports.
        _ = H5E.clear(0);
        // This assumes the stack held at least one entry; an empty stack would give a null chain
        // and throw NullReferenceException.
        throw new HDF5Exception(errorChain!, errorChain!.Description);
    }

    /// <summary>
    /// Throws any exceptions when an HDF5 method returns a failure condition.
    /// </summary>
    /// <param name="result">The result of an HDF5 method call.</param>
    /// <returns>If no errors occur, the input result is returned.</returns>
    public static long ThrowOnError(long result)
    {
        HDF5Error? errorChain = null;

        // Negative results signal failure; zero and positive values are returned unchanged.
        if (result >= 0)
        {
            return result;
        }
        // HDF5 error stacks are transient so we don't keep a reference to
        // it directly; HDF5Exception will construct individual Error instances
        // from the underltying H5E.H5E.error_t objects (which are faked C structs)
        _ = H5E.walk(0, H5E.direction_t.H5E_WALK_UPWARD,
            (uint _, ref H5E.error_t error, IntPtr _) =>
            {
                errorChain = GetError(error, errorChain);
                return 1;
            }, IntPtr.Zero);
        _ = H5E.clear(0);
        throw new HDF5Exception(errorChain!, errorChain!.Description);
    }

    /// <summary>
    /// Throws any exceptions when an HDF5 method returns a failure condition.
    /// </summary>
    /// <param name="result">The result of an HDF5 method call.</param>
    /// <returns>If no errors occur, the input result is returned.</returns>
    public static int ThrowOnError(int result)
    {
        HDF5Error? errorChain = null;

        // Same rule as the long overload: only negative values are failures.
        if (result >= 0)
        {
            return result;
        }
        // HDF5 error stacks are transient so we don't keep a reference to
        // it directly; HDF5Exception will construct individual Error instances
        // from the underltying H5E.H5E.error_t objects (which are faked C structs)
        _ = H5E.walk(0, H5E.direction_t.H5E_WALK_UPWARD,
            (uint _, ref H5E.error_t error, IntPtr _) =>
            {
                errorChain = GetError(error, errorChain);
                return 1;
            }, IntPtr.Zero);
        _ = H5E.clear(0);
        throw new HDF5Exception(errorChain!, errorChain!.Description);
    }

    /// <summary>
    /// Links a new error to the chain built so far.
    /// </summary>
    private static HDF5Error GetError(H5E.error_t error, HDF5Error? innerError)
    {
        return new HDF5Error(error, innerError);
    }
}
