/*
 * Plain data holder for a process tree node: name, read-only flag, display name and process type,
 * with no logic.
 */
using update.Configuration;

namespace update.Configuration.Entities
{
	internal class CrmProcessTreeNode
	{
		public string Name 
		{
			get;
			set;
		}

		public bool IsReadOnly
		{
			get;
			set;
		}

		public string DisplayName
		{
			get;
			set;
		}

		public CrmProcessType CrmProcessType
		{
			get;
			set;
		}
		
	}
}
