/*
 * Defines an exception for generator failures that derives from EDexiError and passes each of its
 * four constructors' arguments straight to the base.
 */
using System;
using System.Runtime.Serialization;

namespace DexiLibrary
{
	public class EDexiGeneratorError : EDexiError
	{
		/// <summary>
		/// Rebuilds the exception from serialized data during deserialization.
		/// </summary>
		public EDexiGeneratorError(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		public EDexiGeneratorError(string message, Exception innerException) : base(message, innerException)
		{
		}
		public EDexiGeneratorError(string message)
			: base(message)
		{
		}
		public EDexiGeneratorError()
		{
		}
	}
}
