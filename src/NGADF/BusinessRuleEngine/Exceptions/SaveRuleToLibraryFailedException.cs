/*
 * The XML rule-library writer throws this exception for any failure that is not an IOException,
 * with the original exception as its inner cause.
 */
using System;
using System.Runtime.Serialization;

namespace PelveMex
{
	[Serializable()]
	public class SaveRuleToLibraryFailedException : Exception
	{
		public SaveRuleToLibraryFailedException() { }
		/// <summary>
		/// The writer builds the message from resource text followed by the inner exception's
		/// message and stack trace.
		/// </summary>
		public SaveRuleToLibraryFailedException(string errorMessage) : base(errorMessage) { }
		public SaveRuleToLibraryFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }
		protected SaveRuleToLibraryFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
