using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

using update.Lib.Contracts.Parse;

namespace update.Lib.Contracts.Exceptions {
    /// <summary>
    /// Indicates a parser exception.
    /// </summary>
    [Serializable]
    public class ParseException : BusinessLogicException, IParsePosition {
        /// <summary>
        /// Initializes a new <see cref="ParseException"/> instance.
        /// </summary>
        public ParseException()
            : base(ErrorUids.Parser.Unspecified) {
        }
        /// <summary>
        /// Initializes a new <see cref="ParseException"/> instance.
        /// </summary>
        /// <param name="reasonForFailure">Reason why parsing failed.</param>
        public ParseException(string reasonForFailure)
            : base(ErrorUids.Parser.Unspecified, reasonForFailure) {
        }
        /// <summary>
        /// Initializes a new <see cref="ParseException"/> instance.
        /// </summary>
        /// <param name="reasonForFailure">Reason why parsing failed.</param>
        /// <param name="position">Position descriptor.</param>
        public ParseException(string reasonForFailure, IParsePosition position)
            : base(ErrorUids.Parser.Unspecified, reasonForFailure) {

            // A null position leaves LinePos and CharPos at zero.
            SetPosition(position);
        }
        /// <summary>
        /// Initializes a new <see cref="ParseException"/> instance.
        /// </summary>
        /// <param name="reasonForFailure">Reason why parsing failed.</param>
        /// <param name="ex">Original exception.</param>
        public ParseException(string reasonForFailure, Exception ex)
            : base(ErrorUids.Parser.Unspecified, reasonForFailure, ex) {
        }
        /// <summary>
        /// Initializes a new <see cref="ParseException"/> instance.
        /// </summary>
        /// <param name="reasonForFailure">Reason why parsing failed.</param>
        /// <param name="position">Position descriptor.</param>
        /// <param name="ex">Original exception.</param>
        public ParseException(string reasonForFailure, IParsePosition position, Exception ex)
            : base(ErrorUids.Parser.Unspecified, reasonForFailure, ex) {

            SetPosition(position);
        }
        /// <summary>
        /// Initializes a new <see cref="ParseException"/> instance.
        /// </summary>
        /// <param name="serializationInfo">The (de-)serialization information.</param>
        /// <param name="streamingContext">The streaming context.</param>
        protected ParseException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) {

            // These names must match the ones written in GetObjectData, or deserialization throws.
            LinePos = serializationInfo.GetInt32("LinePos");
            CharPos = serializationInfo.GetInt32("CharPos");
        }
        /// <summary>
        /// Gets an instance with serialized data.
        /// </summary>
        /// <param name="info">Container for serialized data.</param>
        /// <param name="context">Description of the source and destination of the specified serialized stream.</param>
        /// <exception cref="System.ArgumentNullException"> if info is null.</exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {

            // The base call comes first so ErrorUid and the Exception state are written before the
            // position values.
            base.GetObjectData(info, context);
            info.AddValue("LinePos", LinePos);
            info.AddValue("CharPos", CharPos);
        }
        /// <summary>
        /// Gets or sets the current line position.
        /// </summary>
        public int LinePos { get; set; }
        /// <summary>
        /// Gets or sets the current char position.
        /// </summary>
        public int CharPos { get; set; }
        /// <summary>
        /// Gets the localized message including the parse position.
        /// </summary>
        public string MessageWithPosition {
            // A localized message wins over Message when it is not empty, e.g. "Unexpected token
            // (Line 3, Position 14)".
            get { return string.Format(CultureInfo.InvariantCulture, "{0} (Line {1}, Position {2})", (string.IsNullOrEmpty(LocalizedMessage) ? Message : LocalizedMessage), LinePos, CharPos); }
        }
        /// <summary>
        /// Returns a string representation.
        /// </summary>
        public override string ToString() {
            // The ErrorUid that the base ToString adds is left out here; the position is shown
            // instead.
            return string.Format("{0}, {1}", MessageWithPosition, GetTypeAndStackTrace());
        }

        private void SetPosition(IParsePosition position) {
            if (position == null) {
                return;
            }
            LinePos = position.LinePos;
            CharPos = position.CharPos;
        }
    }
}
