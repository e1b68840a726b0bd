/*
 * One read field of an entity, pointing back to its Parent and holding a collection of field id
 * and text values.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	public interface ICrudReadField
		{
		ICrudReadEntity Parent { get; }
		string Field { get; set; }
		ICollection<ICrudReadFieldValue> Values { get; }
		IBusinessObject BusinessObject { get; }
		}
}
