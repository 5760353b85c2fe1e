/*
 * Exception for rail calibration failures that offers the usual set of constructors;
 * [Serializable] lets it be serialized.
 */
using System;

namespace M2.Interfaces.TableControl
{
    [Serializable]
    public class RailCalibrationException : Exception
    {
        public RailCalibrationException()
        {
        }

        public RailCalibrationException(string message) : base(message)
        {
        }

        public RailCalibrationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The deserialization constructor only forwards to the base, because the class holds no
        /// state of its own.
        /// </summary>
        protected RailCalibrationException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
