/*
 * Carries find settings for entity type T: a lazy-load flag.
 */
using update.Configuration.Entities;

namespace update.Configuration.Dao
{
    internal class FindOptions<T> where T : EntityBase
    {
        public bool LazyLoad { set; get; }
    }
}
