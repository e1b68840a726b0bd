using System;

namespace update.Lib.Contracts.Events {
    /// <summary>
    /// Describes the arguments of a user authorization request.
    /// </summary>
    public class RequestUserAuthorizationEventArgs : EventArgs {
        /// <summary>
        /// Initializes a new <see cref="RequestUserAuthorizationEventArgs"/> instance.
        /// </summary>
        public RequestUserAuthorizationEventArgs() {
            // Access starts as denied, so a handler has to set Authorized to true to grant it.
            Authorized = false;
        }
        /// <summary>
        /// Gets or sets the client id.
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the user is authorized.
        /// </summary>
        public bool Authorized { get; set; }
    }
}
