/*
 * Service operations on accounts and their relations. They link a person to a main person, create
 * relations, write relationship trees as XML, find reciprocal relations and read accounts.
 */
namespace update.Crm.Contracts.Services
{
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Xml;
  using update.Crm.Contracts;
  using update.Crm.Contracts.Filters;
  using update.Crm.Core.Contracts;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Annotations;

  public interface IAccountManagementService
  {
    void LinkToMainPerson(RecordUid mainPersonUid, RecordUid personUid);

    CreateRelationResponse CreateRelation(CreateRelationRequest request);

    void GetRelationshipTree(RelationshipTreeMask flags, RecordUid recordUid, XmlWriter writer);

    /// <summary>
    /// Writes the same XML tree, but driven by a request object instead of a mask of flags.
    /// </summary>
    void GetRelationshipTree(RecordUid uid, RelationshipTreeRequest request, XmlWriter writer);

    RecordUid GetReciprocalRelation(RecordUid uid);

    /// <summary>
    /// Annotated so that callers can rely on a non-null response.
    /// </summary>
    [NotNull]
    GetAccountResponse GetAccount(RecordUid uid);

    /// <summary>
    /// Both the uid sequence passed in and the sequence returned are annotated as not null.
    /// </summary>
    [NotNull]
    IEnumerable<GetAccountResponse> GetAccounts([NotNull] IEnumerable<RecordUid> uids);

    /// <summary>
    /// Sets or clears association membership for every listed uid at once.
    /// </summary>
    void UpdateAssociation([NotNull] IEnumerable<RecordUid> uids, bool inAssociation);

    /// <summary>
    /// The suppression keeps this as a method instead of a property.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    IFilterNode GetVariableFilter();
  }
}
