using System;

namespace update.Lib.Contracts.Date {
    /// <summary>
    /// Gives the current time.
    /// </summary>
    public interface IDateTimeProvider {
        DateTime Now { get; }
        DateTime Today { get; }
    }
}
