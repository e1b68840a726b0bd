/*
 * Creates new entity writers, so callers need not bind to one writer type.
 */
namespace update.Configuration.Entities {
internal interface IEntityWriterProvider {
	IEntityWriter CreateEntityWriter();
}
}
