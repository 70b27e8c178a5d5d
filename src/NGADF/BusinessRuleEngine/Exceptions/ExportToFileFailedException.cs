/*
 * Defines a serializable exception that reports a failed export to a file.
 */
using System;
using System.Runtime.Serialization;

namespace PelveMex
{
	[Serializable()]
	public class ExportToFileFailedException : Exception
	{
		public ExportToFileFailedException() { }
		public ExportToFileFailedException(string errorMessage) : base(errorMessage) { }
		public ExportToFileFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }
		/// <summary>
		/// Rebuilds the exception from serialized data, matching the Serializable attribute.
		/// </summary>
		protected ExportToFileFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
