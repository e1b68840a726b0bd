using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

using update.Lib.Contracts.Annotations;

namespace update.Lib.Contracts.Exceptions {
    /// <summary>
    /// Indicates an operational exception.
    /// </summary>
    [Serializable]
    public class BusinessLogicException : Exception {
        /// <summary>
        /// The dictionary is created on first use, so an exception that never gets properties
        /// carries no dictionary.
        /// </summary>
        private volatile IDictionary<string, object> _properties;

        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        public BusinessLogicException() {
        }
        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        /// <param name="message">Error message.</param>
        [Obsolete("Use a constructor with ErrorUid parameter instead.")]
        public BusinessLogicException(string message)
            : this(ErrorUid.Unspecified, message) {
        }

        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="ex">Original exception.</param>
        [Obsolete("Use a constructor with ErrorUid parameter instead.")]
        public BusinessLogicException(string message, Exception ex)
            : this(ErrorUid.Unspecified, message, ex) {
        }
        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        /// <param name="serializationInfo">The (de-)serialization information.</param>
        /// <param name="streamingContext">The streaming context.</param>
        protected BusinessLogicException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) {
            // This must match the key "ErrorUid" written in GetObjectData. Context,
            // LocalizedMessage and Properties are not serialized and come back as their defaults.
            ErrorUid = (ErrorUid)serializationInfo.GetValue("ErrorUid", typeof(ErrorUid));
        }
        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        /// <param name="errorUid">Error UID.</param>
        public BusinessLogicException(ErrorUid errorUid)
            : base(string.Format(CultureInfo.InvariantCulture, "Business logic exception ({0}).", errorUid)) {
            // Without a message, the base Message is built from the error UID, so it is never
            // empty.
            ErrorUid = errorUid;
        }
        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        /// <param name="errorUid">Error UID.</param>
        /// <param name="message">Error message.</param>
        public BusinessLogicException(ErrorUid errorUid, string message)
            : base(message) {
            ErrorUid = errorUid;
        }
        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        /// <param name="errorUid">Error UID.</param>
        /// <param name="message">Error message.</param>
        /// <param name="ex">Original exception.</param>
        public BusinessLogicException(ErrorUid errorUid, string message, Exception ex)
            : base(message, ex) {
            ErrorUid = errorUid;
        }
        /// <summary>
        /// Initializes a new <see cref="BusinessLogicException"/> instance.
        /// </summary>
        /// <param name="errorUid">Error UID.</param>
        /// <param name="ex">Original exception.</param>
        public BusinessLogicException(ErrorUid errorUid, Exception ex)
            : base(string.Format(CultureInfo.InvariantCulture, "Business logic exception ({0}).", errorUid), ex) {
            ErrorUid = errorUid;
        }
        /// <summary>
        /// Gets or sets an application service context that caused the exception.
        /// </summary>
        public object Context { get; set; }
        /// <summary>
        /// Gets the <see cref="Contracts.ErrorUid"/>.
        /// </summary>
        public ErrorUid ErrorUid { get; private set; }
        /// <summary>
        /// Gets or sets a localized message.
        /// </summary>
        public string LocalizedMessage { get; set; }
        /// <summary>
        /// Gets the exception properties.
        /// </summary>
        [NotNull]
        public IDictionary<string, object> Properties {
            get {
                // Two threads reading this at once can each create a dictionary, and one thread's
                // entries may be lost; volatile only makes the stored reference visible.
                if (_properties == null) {
                    _properties = new Dictionary<string, object>();
                }
                return _properties;
            }
        }
        /// <summary>
        /// Returns <b>true</b> if the exception has any properties.
        /// </summary>
        public bool HasProperties {
            // This checks the field and never reads Properties, so the check does not allocate the
            // dictionary.
            get { return _properties != null && _properties.Count > 0; }
        }
        /// <summary>
        /// Gets an instance with serialized data.
        /// </summary>
        /// <param name="info">Container for serialized data.</param>
        /// <param name="context">Description of the source and destination of the specified serialized stream.</param>
        /// <exception cref="System.ArgumentNullException">info is null.</exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("ErrorUid", ErrorUid);
        }

        /// <summary>
        /// Returns a string representation.
        /// </summary>
        public override string ToString() {
            return ToStringWithoutStackTrace() + ": " + GetTypeAndStackTrace();
        }
        /// <summary>
        /// Returns a string representation without stack trace.
        /// </summary>
        public string ToStringWithoutStackTrace() {
            // The localized message wins when it is not empty, with the UID always appended, e.g.
            // "Access denied (update.Lib:2)" if the UID prints that way.
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", (string.IsNullOrEmpty(LocalizedMessage) ? Message : LocalizedMessage), ErrorUid);
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        protected string GetTypeAndStackTrace() {
            // This follows the layout of the standard Exception.ToString: the type name, the inner
            // exception with its end marker, then the stack trace.
            var result = new StringBuilder(GetType().ToString());
            var innerException = InnerException;
            if (innerException != null) {
                result.Append(" ---> ").Append(innerException);
                result.Append(Environment.NewLine);
                result.Append("  --- End of inner exception stack trace ---");
            }
            // StackTrace is null until the exception has been thrown, so an exception that was
            // only constructed prints just the type and any inner exception.
            if (StackTrace != null) {
                result.Append(Environment.NewLine).Append(StackTrace);
            }

            return result.ToString();
        }
    }
}
