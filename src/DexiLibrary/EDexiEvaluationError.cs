using System;
using System.Runtime.Serialization;

namespace DexiLibrary
{
    /// <summary>
    /// Exception raised during part 2 of evaluation, i.e. evaluation. It
    /// might be a problem in the model, its definition/organization (at fault
    /// of the model designer) or a problem in data entry (fault of the end-user)
    /// </summary>
    [Serializable()]
    public class EDexiEvaluationError : EDexiError
    {
        /// <summary>
        /// Called by the serialization framework to deserialize an object of this type from its serialized form. 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public EDexiEvaluationError(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Keeps the underlying failure as the inner exception, so its cause stays reachable.
        /// </summary>
        public EDexiEvaluationError(string message, Exception innerException) : base(message, innerException)
        { }

        public EDexiEvaluationError(string message) : base(message)
        {
        }

        /// <summary>
        /// Sets no message here; any text comes from the base constructors.
        /// </summary>
        public EDexiEvaluationError()
        {
        }
    }
}
