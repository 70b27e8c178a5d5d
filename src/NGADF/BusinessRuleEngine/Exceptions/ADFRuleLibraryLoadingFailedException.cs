/*
 * Exception carrying a message and optional inner exception; the rule library loader throws it for
 * a wrong root, version or missing file, and wraps every caught failure in it.
 */
using System;

namespace PelveMex
{
    using System.Runtime.Serialization;
    [Serializable()]
    public class ADFRuleLibraryLoadingFailedException : System.Exception
    {
        public ADFRuleLibraryLoadingFailedException() : base() { }
        public ADFRuleLibraryLoadingFailedException(string errorMessage) : base(errorMessage) { }
        public ADFRuleLibraryLoadingFailedException(string errorMessage, System.Exception innerEx) : base(errorMessage, innerEx) { }
        /// <summary>
        /// Rebuilds the exception from serialized data, which the Serializable attribute needs for
        /// deserialization.
        /// </summary>
        protected ADFRuleLibraryLoadingFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
