/*
 * One read record as a tree node: alias, link name, business object and fields, plus its Parent
 * and the Linked records below it.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	public interface ICrudReadEntity
		{
		string Alias { get; }
		string LinkName { get; }
		IBusinessObject BusinessObject { get; }
		ICrudReadFieldsCollection Fields { get; }
		ICrudReadEntity Parent { get; }
		IEnumerable<ICrudReadEntity> Linked { get; }
		}
}
