using System;

namespace update.Lib
{
    [Flags]
    public enum PatchHistoryOptions
    {
        None = 0,
        AutoUpdate = 1,
        IncludeErrorMessages = 2,
        SortAndWriteStartSeparator = 4,
        NormalizeMultipleWhitespaceCharacters = 8
    }
}
