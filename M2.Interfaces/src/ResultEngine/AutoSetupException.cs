using System;
using System.Runtime.Serialization;

namespace M2.Interfaces.ResultEngine
{
    /// <summary>
    /// This exception is thrown if the auto setup gets a fatal error
    /// The thrower should also update all the results tables, that
    /// may have changed before it throws an exception.
    /// </summary>
    [Serializable]
    public class AutoSetupException : Exception
    {
        /// <summary>
        /// The Error Type 
        /// </summary>
        public AutoSetupError Error { get; }

        /// <summary>
        /// Constructs the exception
        /// </summary>
        /// <param name="e">The type of Error</param>
        public AutoSetupException(AutoSetupError e)
        {
            Error = e;
        }

        /// <summary>
        /// Constructs the exception
        /// </summary>
        /// <param name="message">The error Message</param>
        /// <param name="e">The type of Error</param>
        public AutoSetupException(string message, AutoSetupError e) : base(message)
        {
            Error = e;
        }

        /// <summary>
        /// Constructs the exception
        /// </summary>
        /// <param name="message">The error Message</param>
        /// <param name="inner">The inner exception</param>
        /// <param name="e">The type of error</param>
        public AutoSetupException(string message, Exception inner, AutoSetupError e) : base(message, inner)
        {
            Error = e;
        }

        /// <summary>
        /// Add Error to Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, so the message and inner exception travel alongside
            // Error.
            base.GetObjectData(info, context);
            // Error is stored as an int under the key Exceptional. The deserializing constructor
            // must read the same key.
            info.AddValue("Exceptional", (int)Error);
        }

        /// <summary>
        /// Restores Error from serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public AutoSetupException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Entries are scanned instead of fetched by key, so an absent entry throws nothing.
            // Error then keeps its default, EFLOffTheRail.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry sEntry = enumerator.Current;
                if (sEntry.Name == "Exceptional")
                {
                    int i = (int)sEntry.Value;
                    // Enum.ToObject accepts any int, including values no AutoSetupError member
                    // defines.
                    Error = (AutoSetupError)Enum.ToObject(typeof(AutoSetupError), i);
                }
            }
        }
    }
}
