/*
 * Defines a serializable exception that reports a failed import from a file.
 */
using System;
using System.Runtime.Serialization;

namespace PelveMex
{
	[Serializable] 
	public class ImportFromFileFailedException : Exception
	{
		public ImportFromFileFailedException() { }
		public ImportFromFileFailedException(string errorMessage) : base(errorMessage) { }
		public ImportFromFileFailedException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }
		/// <summary>
		/// Rebuilds the exception from serialized data, matching the Serializable attribute.
		/// </summary>
		protected ImportFromFileFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
