/*
 * Shared by create and update requests: the fields to write and any back-reference links.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
	public interface ICrudWriteRequestBase : ICrudRequest
		{
		ICollection<ICrudWriteField> Fields { get; }
		BackReferenceLink[] BackReferenceLinks { get; }
		}
}
