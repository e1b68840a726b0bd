using System;
using System.Globalization;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// Thrown by SystemDateTimeProvider.Parse(string) when the text does not match the configured
    /// format. The message carries both the rejected text and the format so the failure can be
    /// traced without the inner exception.
    /// </summary>
    [Serializable]
    public class DateTimeConvertException : Infrastructure.DomainModelException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeConvertException"/> class.
        /// </summary>
        /// <param name="acceptedValue">The accepted value.</param>
        /// <param name="usedFormat">The used format.</param>
        public DateTimeConvertException(string acceptedValue, string usedFormat)
            : base(string.Format("Could not convert accepted DateTime value : {0} when format used : {1}", acceptedValue, usedFormat))
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeConvertException"/> class.
        /// </summary>
        /// <param name="acceptedValue">The accepted value.</param>
        /// <param name="usedFormat">The used format.</param>
        /// <param name="innerException">The inner exception.</param>
        public DateTimeConvertException(string acceptedValue, string usedFormat, Exception innerException)
            : base(string.Format("Could not convert accepted DateTime value : {0} when format used : {1}", acceptedValue, usedFormat), innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeConvertException"/> class.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected DateTimeConvertException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="System.Runtime.Serialization.SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data. The object is created using object initializer so this parameter should not be null.</param>
        /// <param name="context">The contextual information about the source or destination. </param>
        /// <exception cref="System.ArgumentNullException">info is a null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required permission. </exception>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The class adds no fields of its own, so the base data is all that has to be
            // serialized.
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Clock and date formatter whose UTC or local behaviour is fixed at construction, so every
    /// caller sharing one instance sees the same time basis.
    /// </summary>
    public class SystemDateTimeProvider : IDateTimeProvider
    {
        private readonly bool useUtc;
        /// <summary>
        /// No check is made here. A null or empty format only fails later, inside Parse.
        /// </summary>
        private readonly string standartFormat;

        /// <summary>
        /// Gets the value indicating whether this instance is use UTC.
        /// </summary>
        /// <value>
        /// The value indicating whether this instance is use UTC.
        /// </value>
        public bool IsUseUtc { get { return useUtc; } }

        /// <summary>
        /// Gets the standard format.
        /// </summary>
        /// <value>
        /// The standard format.
        /// </value>
        public string StandartFormat { get { return standartFormat; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemDateTimeProvider"/> class.
        /// </summary>
        /// <param name="useUtc">if set to <c>true</c> [use UTC].</param>
        /// <param name="standartFormat">The standard format.</param>
        public SystemDateTimeProvider(bool useUtc, string standartFormat)
        {
            this.useUtc = useUtc;
            this.standartFormat = standartFormat;
        }

        /// <summary>
        /// Gets the date and time.
        /// </summary>
        /// <value>
        /// The date and time.
        /// </value>
        public virtual System.DateTime Now
        {
            // UtcNow yields Kind Utc and Now yields Kind Local. Keep that in mind if results are
            // compared or formatted again.
            get { return IsUseUtc ? System.DateTime.UtcNow : System.DateTime.Now; }
        }

        /// <summary>
        /// Gets date and time for today (time was set to 00:00:00).
        /// </summary>
        /// <value>
        /// The today.
        /// </value>
        public virtual System.DateTime Today
        {
            // UtcNow.Date is midnight of the UTC calendar day, which can differ from the local
            // date near midnight. For example, 23:30 local at UTC+2 is 21:30 UTC on the same day,
            // but 01:00 local is 23:00 UTC of the previous day.
            get { return IsUseUtc ? System.DateTime.UtcNow.Date : System.DateTime.Today; }
        }

        /// <summary>
        /// Parses the date time string using standard format.
        /// </summary>
        /// <param name="dateTimeString">The date time string.</param>
        /// <returns></returns>
        public System.DateTime Parse(string dateTimeString)
        {
            try
            {
                // The invariant culture matches the one used when formatting.
                // In UTC mode the result has Kind Utc; otherwise it normally has Kind Unspecified.
                return DateTime.ParseExact(dateTimeString, standartFormat, CultureInfo.InvariantCulture,
                    IsUseUtc ? DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal : DateTimeStyles.None);
            }
            catch (FormatException ex)
            {
                // Only format mismatches are wrapped, and that includes an empty string. A null
                // input raises ArgumentNullException, which the next catch rethrows unchanged.
                throw new DateTimeConvertException(dateTimeString, standartFormat, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Parses the specified date time to string using standard format.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public string Parse(System.DateTime date)
        {
            // In UTC mode, values of Kind Local or Unspecified are shifted by the local offset
            // before formatting, while Kind Utc values are left as they are. For example, at UTC+2
            // an Unspecified 10:00 is written as 08:00.
            return IsUseUtc ? date.ToUniversalTime().ToString(standartFormat, CultureInfo.InvariantCulture) : date.ToString(standartFormat, CultureInfo.InvariantCulture);
        }
    }
}
