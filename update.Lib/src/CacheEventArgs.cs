/*
 * Carries the cache path of a hit or miss to event handlers.
 */
namespace update.Lib
{
    using System;

    public class CacheEventArgs : EventArgs
    {
        public string CachePath { get; set; }
    }
}
