using System.Collections.Generic;

namespace update.Mobile.Models
{
    /// <summary>
    /// Text and TextSpans are two ways to show the same content; spans add style information.
    /// </summary>
    public interface ITextOrSpans
    {
        /// <summary>
        /// Gets a simple text.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets text spans with styles information.
        /// </summary>
        IList<ITextSpan> TextSpans { get; }
    }
}
