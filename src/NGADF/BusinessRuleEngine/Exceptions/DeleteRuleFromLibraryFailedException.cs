/*
 * Defines a serializable exception that reports a failed deletion of a rule from a rule library.
 */
using System;
using System.Runtime.Serialization;

namespace PelveMex
{
	[Serializable]
	public class DeleteRuleFromLibraryFailedException : Exception
	{
		public DeleteRuleFromLibraryFailedException() { }
		public DeleteRuleFromLibraryFailedException(string errorMessage) : base(errorMessage) { }
		public DeleteRuleFromLibraryFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }
		/// <summary>
		/// Rebuilds the exception from serialized data, matching the Serializable attribute above.
		/// </summary>
		protected DeleteRuleFromLibraryFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
