using System.Diagnostics.CodeAnalysis;

namespace update.Mobile.Models
{
    /// <summary>
    /// Kept as an interface so span kinds can have their own types; the suppression covers the
    /// analyzer rule on empty interfaces.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    public interface ITextSpan
    {
        /// <summary>
        /// Gets a text.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets a span kind like separator or regular text.
        /// </summary>
        TextSpanKind Kind { get; }
    }
}
