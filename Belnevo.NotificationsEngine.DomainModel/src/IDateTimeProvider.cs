using System;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// Single source of the current time and of text-to-date conversion, so time basis and format
    /// stay consistent across the engine. IsUseUtc decides whether Now and Today are UTC or local.
    /// Both Parse overloads use StandartFormat, and the string overload fails when the text does
    /// not match that format.
    /// </summary>
    public interface IDateTimeProvider
    {
        /// <summary>
        /// Gets the standard format.
        /// </summary>
        /// <value>
        /// The standard format.
        /// </value>
        string StandartFormat { get; }
        /// <summary>
        /// Gets the value indicating whether this instance is use UTC.
        /// </summary>
        /// <value>
        /// The value indicating whether this instance is use UTC.
        /// </value>
        bool IsUseUtc { get; }

        /// <summary>
        /// Gets the date and time.
        /// </summary>
        /// <value>
        /// The date and time.
        /// </value>
        System.DateTime Now { get; }
        /// <summary>
        /// Gets date and time for today (time was set to 00:00:00).
        /// </summary>
        /// <value>
        /// The date and time for today.
        /// </value>
        System.DateTime Today { get; }

        /// <summary>
        /// Parses the date time string using standard format.
        /// </summary>
        /// <param name="dateTimeString">The date time string.</param>
        DateTime Parse(string dateTimeString);
        /// <summary>
        /// Parses the specified date time to string using standard format.
        /// </summary>
        /// <param name="date">The date.</param>
        string Parse(DateTime date);
    }
}
