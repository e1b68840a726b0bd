/*
 * Dictionary of linked reads keyed by string. Add builds an entry from an alias and a link name,
 * from an info area id with an optional link id, or from an alias, an info area id and a link id.
 * Each Add returns an IReadLinkedBusinessObject.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IReadLinkedDictionary : IDictionary<string, IReadLinkedBusinessObject>
    {
        IReadLinkedBusinessObject Add(string alias, string linkName, IEnumerable<int> fieldIds);
        IReadLinkedBusinessObject Add(string infoAreaId, IEnumerable<int> fieldIds);
        IReadLinkedBusinessObject Add(string infoAreaId, int linkId, IEnumerable<int> fieldIds);
        IReadLinkedBusinessObject Add(string alias, string infoAreaId, int linkId, IEnumerable<int> fieldIds);
    }
}
