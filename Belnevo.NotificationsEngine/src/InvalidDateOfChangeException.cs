namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on invalid date of change value.
    /// </summary>
    [Serializable]
    public class InvalidDateOfChangeException : DomainModelException {
        private readonly DateTime dateOfChange;

        /// <summary>
        /// Gets date of change.
        /// </summary>
        public DateTime RequestedDateOfChange {
            get { return this.dateOfChange; }
        }

        /// <summary>
        /// Constructor for invalid date of change.
        /// </summary>
        /// <param name="dateOfChange"> The specified date of change.</param>
        public InvalidDateOfChangeException(DateTime dateOfChange)
            : base(string.Format("Invalid date of change :{0}. Date of change must be valid "
                + "date and time structure and can not be future value.", dateOfChange)) {
            // The message above formats the date with the current culture when the exception is
            // built, not when it is shown.
            this.dateOfChange = dateOfChange;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected InvalidDateOfChangeException(SerializationInfo info, StreamingContext context)
            : base(info, context) {

            // The value comes back as the stored DateTime. Its Kind is kept by the serializer, so
            // local and UTC values stay apart.
            this.dateOfChange = (DateTime)info.GetValue("RequestedDateOfChange", typeof(DateTime));
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_14"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // The raw DateTime is passed, so how it appears in the localised text depends on the
            // culture used to format it.
            get { return new object[1] { this.dateOfChange }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("RequestedDateOfChange", this.RequestedDateOfChange);
        }
    }
}
