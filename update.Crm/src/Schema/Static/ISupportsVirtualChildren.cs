/*
 * Lets a schema accept an info area schema added as a virtual child.
 */
using update.Crm.Contracts.Schema;

namespace update.Crm.Schema.Static
{
	internal interface ISupportsVirtualChildren
	{
		void AddVirtualChild(IInfoAreaSchema virtualChild);
	}
}
