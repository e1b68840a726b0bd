/*
 * Checks a RightsFlags right on an info area, and lists that info area's field schemas that carry
 * the right.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface IDataModelRightsService
	{
	  bool HasRightForInfoArea(string infoAreaId, RightsFlags right);
	  IEnumerable<IFieldSchema> GetFieldsWithRight(string infoAreaId, RightsFlags right);
	}
}
