/*
 * Tells an entity writer which scope it is in; members are numbered from zero, so default is
 * Group, not Undefined.
 */
namespace update.Configuration.Entities {
internal enum EntityWriterContext {
	Group,
	Collection,
	Entity,
	Undefined
}
}
