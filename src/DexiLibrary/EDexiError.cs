/*
 * Declares an exception type that adds no members and whose constructors just pass their arguments
 * to the matching Exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace DexiLibrary
{
    public class EDexiError : Exception
    {
        /// <summary>
        /// Serialization constructor, which rebuilds the exception from stored data by handing it
        /// unchanged to the base class.
        /// </summary>
        public EDexiError(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        public EDexiError(string message, Exception innerException) : base(message, innerException)
        {

        }

        public EDexiError(string message) : base(message)
        {

        }

        public EDexiError()
        {
            
        }
    }
}
