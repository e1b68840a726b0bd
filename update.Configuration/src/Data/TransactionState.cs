/*
 * Lists the states a transaction reports: idle, active, committed or rolled back.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Data
{
    public enum TransactionState
    {
        Idle,
        Active,
        Committed,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rolledback")]
        Rolledback
    }
}
