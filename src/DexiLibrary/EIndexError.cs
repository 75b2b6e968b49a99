/*
 * Declares a second plain exception type that keeps no data of its own and relies entirely on the
 * base Exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace DexiLibrary
{
    public class EIndexError : Exception
    {
        public EIndexError(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        public EIndexError(string message, Exception innerException) : base(message, innerException)
        {

        }

        public EIndexError(string message) : base(message)
        {

        }

        /// <summary>
        /// Parameterless constructor, which leaves the message as the default that Exception
        /// supplies.
        /// </summary>
        public EIndexError()
        {
            
        }
    }
}
