/*
 * Reports whether a lazily loaded entity has been loaded yet.
 */
namespace update.Configuration.Entities {
internal interface ILazyLoadableEntity {
	bool IsLoaded { get; }
}
}
