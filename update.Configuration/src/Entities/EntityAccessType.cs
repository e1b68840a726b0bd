/*
 * Names the kinds of access checked on an entity; None is zero and so is the default.
 */
namespace update.Configuration.Entities {
internal enum EntityAccessType {
    None = 0,
    Create = 1,
    Read = 2,
    Update = 3,
    Delete = 4,
    Publish = 5,
    Write = 6,
    Modify = 7
}
}
