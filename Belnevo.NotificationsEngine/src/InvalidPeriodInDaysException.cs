namespace Belnevo.NotificationsEngine {
    using System;
    using System.Runtime.Serialization;
    using Infrastructure;

    /// <summary>
    /// Applies on invalid period in days.
    /// </summary>
    [Serializable]
    public class InvalidPeriodInDaysException : DomainModelException {
        private readonly int periodInDays;

        /// <summary>
        /// Gets period in days.
        /// </summary>
        public int RequestedPeriodInDays {
            get { return this.periodInDays; }
        }

        /// <summary>
        /// Constructor for invalid period in days.
        /// </summary>
        /// <param name="periodInDays"> The specified period in days.</param>
        public InvalidPeriodInDaysException(int periodInDays)
            : base(string.Format("Invalid period in days :{0}. Period must be valid and positive integer number.", periodInDays)) {
            // No range check is made here. The value is stored as given, even though it is already
            // known to be invalid.
            this.periodInDays = periodInDays;
        }

        /// <summary>
        /// Protected constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        protected InvalidPeriodInDaysException(SerializationInfo info, StreamingContext context)
            : base(info, context) {

            // The cast to int must match the type written in GetObjectData. A stored value of
            // another type fails here.
            this.periodInDays = (int)info.GetValue("RequestedPeriodInDays", typeof(int));
        }

        /// <inheritdoc />
        public override string GetNotificationErrorKey {
            get { return "TXT_WatchlistExceptions_text_15"; }
        }

        /// <inheritdoc />
        public override object[] GetNotificationErrorParams {
            // Zero or negative periods are passed through unchanged; the localised text shows
            // whatever value was rejected.
            get { return new object[1] { this.periodInDays }; }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("RequestedPeriodInDays", this.RequestedPeriodInDays);
        }
    }
}
