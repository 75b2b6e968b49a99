/*
 * Defines an exception with no state or behaviour of its own; each of its four constructors passes
 * its arguments to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DexiUtils
{
    public class ETreeError : Exception
    {
        /// <summary>
        /// Rebuilds the exception from serialized data through the base constructor.
        /// </summary>
        public ETreeError(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public ETreeError(string message, Exception innerException) : base(message, innerException) { }
        public ETreeError(string message) : base(message) { }
        public ETreeError() : base() { }
    }
}
