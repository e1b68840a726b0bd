/*
 * Names a group of CollectionData entries. Collections starts as an empty list, and callers add to
 * it in place because its setter is private.
 */
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Entities
{
	internal class GroupData
	{
		#region Construction

		public GroupData(string name)
		{
			Name = name;
			Collections = new List<CollectionData>();
		}

		#endregion
		#region Properties

		[NotNull]
		public IList<CollectionData> Collections { get; private set; }

		public string Name { get; private set; }

		#endregion
	}
}
