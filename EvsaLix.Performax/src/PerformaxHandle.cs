/*
 * Wraps an open native device pointer and closes it through the native close call at most once,
 * whether through Dispose or, if Dispose was never called, through the finalizer.
 */
using System;

namespace EvsaLix.Performax
{
    public sealed class PerformaxHandle : IDisposable
    {
        /// <summary>
        /// The underlying device handle.
        /// </summary>
        private IntPtr? _handle;

        /// <summary>
        /// Returns IntPtr.Zero once the handle has been closed, because Close clears the stored
        /// value.
        /// </summary>
        internal IntPtr Handle => _handle ?? IntPtr.Zero;

        internal PerformaxHandle(IntPtr handle)
        {
            _handle = handle;
        }

        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }

        ~PerformaxHandle()
        {
            Close();
        }

        private void Close()
        {
            if (!_handle.HasValue)
            {
                return;
            }

            PerformaxInterop.fnPerformaxComClose(_handle.Value);
            _handle = null;
        }
    }
}
