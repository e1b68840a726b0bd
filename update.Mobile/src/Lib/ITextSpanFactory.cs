/*
 * Turns one input of type TInput into a sequence of text spans.
 */
using System.Collections.Generic;
using update.Mobile.Models;

namespace update.Mobile.Lib
{
    internal interface ITextSpanFactory<in TInput>
    {
        IEnumerable<ITextSpan> Build(TInput input);
    }
}
