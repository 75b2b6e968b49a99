/*
 * Defines an exception type that adds no members of its own; each of its four constructors passes
 * its arguments straight to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DexiLibrary
{
    public class DexiJsonException : Exception
    {
        /// <summary>
        /// Rebuilds the exception's state from serialized data by handing it to the base Exception.
        /// </summary>
        public DexiJsonException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public DexiJsonException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public DexiJsonException(string message) : base(message)
        {
        }

        public DexiJsonException()
        {
        }
    }
}
