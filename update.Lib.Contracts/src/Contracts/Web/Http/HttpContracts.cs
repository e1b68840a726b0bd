using System;

namespace update.Lib.Contracts.Web.Http {
    /// <summary>
    /// Settings of the HTTP file uploader.
    /// </summary>
    public interface IHttpFileUploaderSettings {
        HttpAuthenticationMode AuthenticationMode { get; }
        TimeSpan WebRequestReadWriteTimeout { get; }
        TimeSpan WebRequestTimeout { get; }
    }

    /// <summary>
    /// How an HTTP request authenticates.
    /// </summary>
    public enum HttpAuthenticationMode {
        None,
        Ntlm,
        Negotiate
    }
}
