/*
 * Declares a serializable exception type that can carry an optional message and an inner
 * exception, passing each to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace M2.Table.Syvenex {
    [Serializable]
    public class SyvenexSubRoutineTimeoutException : Exception {
        public SyvenexSubRoutineTimeoutException() {
        }

        public SyvenexSubRoutineTimeoutException(string message) : base(message) {
        }

        public SyvenexSubRoutineTimeoutException(string message, Exception innerException) : base(message, innerException) {
        }

        /// <summary>
        /// Rebuilds the exception from SerializationInfo when runtime serialization deserializes
        /// it.
        /// </summary>
        protected SyvenexSubRoutineTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
