/*
 * Exception type for sampler errors, derived from EDexiError; each constructor passes its
 * arguments unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DexiLibrary
{
    /**
     * Custom exception to be used with Sampler
     * */
    public class EDexiSamplerError : EDexiError
    {
        /* Default constructor */
        public EDexiSamplerError() : base() { }

        public EDexiSamplerError(string message) : base(message) { }

        public EDexiSamplerError(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Serialization constructor used when the exception is rebuilt from serialized data; it
        /// adds no state of its own.
        /// </summary>
        public EDexiSamplerError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
