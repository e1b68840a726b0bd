/*
 * Names the change made to an entity; the default value None means no change.
 */
namespace update.Configuration.Entities {
internal enum EntityChangeOperation {
    None = 0,
    Create = 1,
    Update = 2,
    Delete = 3
}
}
