/*
 * Exception type for CSS processing errors. CssCompiler throws it for mismatched units and for
 * warnings in strict mode. The private constructor supports serialization.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion

namespace update.Lib.Web.Css
{
    [Serializable]
    public sealed class CssException : Exception
    {
        private CssException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
            : base(serializationInfo, streamingContext)
        {
        }

        public CssException()
        {
        }

        public CssException(string message) : base(message)
        {
        }

        public CssException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
