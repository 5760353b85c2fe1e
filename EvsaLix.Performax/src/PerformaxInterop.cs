/*
 * Declares the native PerformaxCom entry points called by the communication, device and handle
 * classes; callers treat a false result as failure.
 */
using System;
using System.Runtime.InteropServices;

namespace EvsaLix.Performax
{
    internal static class PerformaxInterop
    {
        private const string ApiDll = "PerformaxCom";

        /// <summary>
        /// Selectors for the product-string call; device listing requests the serial number.
        /// </summary>
        public const byte PERFORMAX_RETURN_SERIAL_NUMBER = 0;
        public const byte PERFORMAX_RETURN_DESCRIPTION = 1;

        [DllImport(ApiDll)]
        internal static extern bool fnPerformaxComGetNumDevices(out uint lpNumDevices);

        [DllImport(ApiDll)]
        internal static extern bool fnPerformaxComOpen(uint dwDeviceNum, out IntPtr pHandle);

        [DllImport(ApiDll)]
        internal static extern bool fnPerformaxComClose(IntPtr pHandle);

        [DllImport(ApiDll)]
        internal static extern bool fnPerformaxComFlush(IntPtr pHandle);

        /// <summary>
        /// Callers pass the first element of a 64-byte array as rBuffer, and the native side fills
        /// the reply from there.
        /// </summary>
        [DllImport(ApiDll)]
        internal static extern bool fnPerformaxComSendRecv(IntPtr pHandle, byte[] wBuffer, uint dwNumBytesToWrite, uint dwNumBytesToRead, out byte rBuffer);

        /// <summary>
        /// Device listing passes the first element of a 255-byte array, then reads it up to the
        /// first zero byte.
        /// </summary>
        [DllImport(ApiDll)]
        internal static extern bool fnPerformaxComGetProductString(uint dwDeviceNum, out byte lpvDeviceString, uint dwFlags);

        [DllImport(ApiDll)]
        internal static extern bool fnPerformaxComSetTimeouts(uint dwReadTimeout, uint dwWriteTimeout);
    }
}
