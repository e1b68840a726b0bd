/*
 * Document group service that fetches a group, with or without its documents, or a single document
 * by group name and document id.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IDocumentGroupService: IUnitService<DocumentGroup>
	{
		DocumentGroup GetUnit(string name, bool includeDocuments, UnitLookupOptions lookupOptions);
		Document GetDocumentUnit(string documentGroupName, string documentId, UnitLookupOptions lookupOptions);
	}
}
