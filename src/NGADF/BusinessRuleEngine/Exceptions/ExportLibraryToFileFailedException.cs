/*
 * Defines a serializable exception that reports a failed export of a rule library to a file.
 */
using System;
using System.Runtime.Serialization;

namespace PelveMex
{
	[Serializable()]
	public class ExportLibraryToFileFailedException : Exception
	{
		public ExportLibraryToFileFailedException() { }
		public ExportLibraryToFileFailedException(string errorMessage) : base(errorMessage) { }
		public ExportLibraryToFileFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }
		/// <summary>
		/// Rebuilds the exception from serialized data, matching the Serializable attribute.
		/// </summary>
		protected ExportLibraryToFileFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
