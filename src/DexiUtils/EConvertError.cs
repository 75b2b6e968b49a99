/*
 * Declares an exception type whose four constructors each forward to the matching base Exception
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DexiUtils
{
    class EConvertError : Exception
    {
        /// <summary>
        /// Rebuilds the exception from serialized data.
        /// </summary>
        public EConvertError(SerializationInfo info, StreamingContext context) : base(info, context){}
        public EConvertError(string message, Exception innerException) : base(message, innerException){}
        public EConvertError(string message) : base(message){}
        public EConvertError(){}
    }
}
