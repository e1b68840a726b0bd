/*
 * Rep reading options with three include switches that all start on; RepTypes folds them into a
 * FindRepTypes mask each time it is read.
 */
namespace update.Crm.Contracts.Services
{
	public class FindRepGroupMembersOptions : ReadRepOptionsBase
	{
		public FindRepGroupMembersOptions()
		{
			IncludeGroups = true;
			IncludeReps = true;
			IncludeResources = true;
		}

		public bool IncludeGroups { get; set; }
		public bool IncludeReps { get; set; }
		public bool IncludeResources { get; set; }

		public FindRepTypes? RepTypes
		{
			get
			{
				// With every switch off, null is returned rather than an empty mask.
				if (!IncludeGroups && !IncludeReps && !IncludeResources)
				{
					//None was included, return null
					return null;
				}

				//Compute the select mask from all included
				FindRepTypes repTypes = FindRepTypes.Groups;
				if (IncludeReps)
				{
					repTypes |= FindRepTypes.Reps;
				}
				if (IncludeResources)
				{
					repTypes |= FindRepTypes.Resources;
				} 
				// Groups is set first and only cleared here, so IncludeReps alone yields Reps, and
				// all three switches on yield Groups, Reps and Resources.
				if (!IncludeGroups)
				{
					repTypes &= ~FindRepTypes.Groups;
				}

				return repTypes;
			}
		}
	}
}
