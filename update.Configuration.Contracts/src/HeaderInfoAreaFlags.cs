/*
 * Info area bits that can be combined; None (zero) means no bit is set.
 */
using System;

namespace update.Configuration.Contracts
{
	[Flags]
	public enum HeaderInfoAreaFlags
	{
		None = 0x00,
		EnableConfig = 0x01,
		CompanyRelated = 0x02,
		ChildRelation = 0x04,
		AddressPerson = 0x08,
	}
}
