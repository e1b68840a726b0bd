/*
 * Keeps an in-memory index of sales reps, split by kind into users, groups and resources, each
 * keyed by rep id. Init fetches every rep from the session obtained through the service locator,
 * converts each with ToRepDescriptor, skips unknown kinds and files the rest with Add; later calls
 * return early unless a reload is forced. GetMembers answers from this index once Init has run,
 * following the group ids stored on each descriptor; before that it asks the session directly and
 * can only return one level. The three dictionary properties wrap the internal dictionaries in a
 * new ReadOnlyDictionary on every get.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm
{
	/// <summary>
	/// Default implementation of <see cref="IReps"/>.
	/// </summary>
	internal sealed class Reps: IReps
	{
		private readonly IServiceLocator _services;
		/// <summary>
		/// Set only by Init; it decides whether GetMembers reads the cached dictionaries or queries
		/// the session.
		/// </summary>
		private bool _isInitialized;
		private readonly IDictionary<int, IRepGroupDescriptor> _groups=new Dictionary<int, IRepGroupDescriptor>();
		private readonly IDictionary<int, IRepResourceDescriptor> _resources=new Dictionary<int, IRepResourceDescriptor>();
		private readonly IDictionary<int, IRepUserDescriptor> _users=new Dictionary<int, IRepUserDescriptor>();

		public Reps(IServiceLocator services)
		{
			if(services == null)
			{throw new ArgumentNullException("services");}
			_services = services;
		}

		public IDictionary<int, IRepUserDescriptor> Users
		{
			get
			{
				return new ReadOnlyDictionary<int, IRepUserDescriptor>(_users);
			}
		}

		public IDictionary<int, IRepGroupDescriptor> Groups
		{
			get
			{
				return new ReadOnlyDictionary<int, IRepGroupDescriptor>(_groups);
			}
		}

		public IDictionary<int, IRepResourceDescriptor> Resources
		{
			get
			{
				return new ReadOnlyDictionary<int, IRepResourceDescriptor>(_resources);
			}
		}

		[CanBeNull]
		public IRepDescriptorBase TryGetRep(int repId)
		{
			// Ids of zero or below return null without a lookup, and a positive id missing from
			// _users also yields null; only users are searched here, so a group or resource id
			// gives null.
			if(repId <= 0)
			{return null;}
			IRepUserDescriptor user;
			_users.TryGetValue(repId, out user);
			return user;
		}

		[CanBeNull]
		public IRepDescriptorBase TryGetGroup(int repId)
		{
			if(repId <= 0)
			{return null;}
			IRepGroupDescriptor group;
			_groups.TryGetValue(repId, out group);
			return group;
		}

		[CanBeNull]
		public IRepDescriptorBase TryGetResource(int repId)
		{
			if(repId <= 0)
			{return null;}
			IRepResourceDescriptor resource;
			_resources.TryGetValue(repId, out resource);
			return resource;
		}

		public IEnumerable<IRepDescriptorBase> GetMembers(int repId, bool recursive)
		{
			if(_isInitialized)
			{
				// The group check runs first. A SortedList orders the result by rep id, and
				// because members are stored by key, a rep reached along several paths appears
				// once.
				if(_groups.ContainsKey(repId))
				{
					var members = new SortedList<int, IRepDescriptorBase>();
					GetMembers(members, repId, recursive);
					return members.Values;
				}
				if(_resources.ContainsKey(repId))
				{
					// A resource or user id returns just that rep, and an unknown id returns an
					// empty array.
					return new[] {_resources[repId]};
				}
				if(_users.ContainsKey(repId))
				{
					return new[] {_users[repId]};
				}
				return new IRepDescriptorBase[0];
			}
			// Without the index the session supplies only direct members, so a recursive request
			// throws NotSupportedException after this call.
			var members2 = _services.Get<ISession>().GetGroupMembers(repId, (GetSalesRepsMask)(-1));
			if(recursive)
			{
				throw new NotSupportedException("Getting group members recursively is not supported without initialization!");
			}
			var sameLevelMembers = new List<IRepDescriptorBase>(members2.Length);
			foreach(SalesRep member in members2)
			{
				IRepDescriptorBase rd = ToRepDescriptor(member);
				// Reps of an unrecognized type map to null and are left out.
				if(rd == null){continue;}
				sameLevelMembers.Add(rd);
			}
			return sameLevelMembers;
		}

		public IList<IRepGroupDescriptor> GetGroupsOf(IRepDescriptorBase rep)
		{
			// Only descriptors built by this class carry GroupIds, so any other
			// IRepDescriptorBase, or null, throws ArgumentException.
			var repDescriptor = rep as RepDescriptorBase;
			if(repDescriptor == null)
			{throw new ArgumentException("The provided rep is not part of the dictionary. It cannot be used to retrieve the groups.");}
			int[] groupIds = repDescriptor.GroupIds;
			if(groupIds == null)
			{return new List<IRepGroupDescriptor>();}
			var result = new List<IRepGroupDescriptor>(groupIds.Length);
			foreach(int groupId in groupIds)
			{
				IRepGroupDescriptor group;
				// Group ids not loaded in _groups are dropped; for example, GroupIds {3, 7} with
				// only group 3 loaded returns one group.
				if(_groups.TryGetValue(groupId, out group))
				{
					result.Add(group);
				}
			}
			return result;
		}

		public bool Init(bool forceReload)
		{
			// A forced reload clears the dictionaries and adds every rep again.
			if(!forceReload && _isInitialized){return _isInitialized;}

			ISession session = _services.Get<ISession>();
			SalesRep[] salesReps = session.GetSalesReps();
			// The dictionaries are emptied before refilling, so a forced reload drops reps the
			// session no longer returns; Add uses Dictionary.Add, so a repeated RepId in salesReps
			// throws ArgumentException.
			_users.Clear();
			_groups.Clear();
			_resources.Clear();
			foreach(SalesRep salesRep in salesReps)
			{
				IRepDescriptorBase rep = ToRepDescriptor(salesRep);
				if(rep == null)
				{
					continue;
				}

				Add(rep);
			}

			_isInitialized = true;
			return _isInitialized;
		}

		public bool Init()
		{
			return Init(false);
		}

		private void Add(IRepDescriptorBase rep)
		{
			if(rep == null)
			{throw new ArgumentNullException("rep");}
			// Kinds are tried in the order user, resource, group, and any other descriptor type
			// throws ArgumentException.
			var user = rep as RepUserDescriptor;
			if(user != null)
			{
				_users.Add(rep.RepId, user);
				return;
			}
			var resource = rep as RepResourceDescriptor;
			if(resource != null)
			{
				_resources.Add(rep.RepId, resource);
				return;
			}
			var group = rep as RepGroupDescriptor;
			if(group == null)
			{throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported sales rep type '{0}' added to RepsDictionary", rep.GetType()), "rep");}
			_groups.Add(rep.RepId, group);
		}

		/// <summary>
		/// Fills members with every user whose GroupIds contains repId and, when recurse is true,
		/// every group that lists repId as a parent, then descends into that group. Example: group
		/// 10 holds group 20, which holds user 5; a recursive call for 10 adds 20, then the nested
		/// call for 20 adds user 5.
		/// </summary>
		private void GetMembers(IDictionary<int, IRepDescriptorBase> members, int repId, bool recurse)
		{
			// Users
			foreach(KeyValuePair<int, IRepUserDescriptor> pair in _users)
			{
				int[] parentIds = ((RepDescriptorBase)pair.Value).GroupIds;
				if(parentIds == null)
				{continue;}
				foreach(int parentId in parentIds)
				{
					if(parentId != repId)
					{continue;}
					members[pair.Key] = pair.Value;
					// One matching parent id is enough, so the scan stops, and a user that lists
					// the same group twice is added once.
					break;
				}
			}

			// Resources are never collected as group members, and without recursion nested groups
			// are left out too.
			if(!recurse){return;}

			// Groups
			foreach(KeyValuePair<int, IRepGroupDescriptor> group in _groups)
			{
				int[] parentIds = ((RepDescriptorBase)group.Value).GroupIds;
				if(parentIds == null)
				{continue;}
				foreach(int parentId in parentIds)
				{
					if(parentId != repId)
					{continue;}
					members[group.Key] = group.Value;
					GetMembers(members, group.Key, true);
					break;
				}
			}
		}

		public static IRepDescriptorBase ToRepDescriptor(SalesRep salesRep)
		{
			RepDescriptorBase rd;
			// Only the User, Group and Resource kinds produce a descriptor; any other type returns
			// null and is skipped by Init and GetMembers.
			switch(salesRep.Type)
			{
				case SalesRepType.User:
					rd = new RepUserDescriptor();
					break;
				case SalesRepType.Group:
					rd = new RepGroupDescriptor();
					break;
				case SalesRepType.Resource:
					rd = new RepResourceDescriptor();
					break;
				default:
					return null;
			}
			rd.From(salesRep);
			return rd;
		}

		/// <summary>
		/// Base class for detailed rep descriptors.
		/// </summary>
		private abstract class RepDescriptorBase: IRepDescriptorBase
		{
			private int[] _groupIds;
			private int _orgGroupId;

			public int[] GroupIds { get { return _groupIds; } }

			public int OrgGroupId 
			{
				get{return _orgGroupId;}
				set{_orgGroupId = value;}
			}

			/// <summary>
			/// Gets the name.
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// Gets the rep identifier.
			/// </summary>
			public int RepId { get; set; }

			/// <summary>
			/// Gets the tenant identifier.
			/// </summary>
			public int TenantId { get; set; }

			/// <summary>
			/// Gets a value indicating whether this rep is inactive.
			/// </summary>
			public bool Inactive { get; set; }

			/// <summary>
			/// Gets a value indicating whether this rep is internal.
			/// </summary>
			public bool Internal { get; set; }

			/// <summary>
			/// Gets a value indicating whether this rep has no access.
			/// </summary>
			public bool NoAccess { get; set; }

			/// <summary>
			/// Fills the values from a sales rep.
			/// </summary>
			/// <param name="salesRep">The sales rep.</param>
			public virtual void From(SalesRep salesRep)
			{
				if(salesRep == null)
				{throw new ArgumentNullException("salesRep");}
				Name = salesRep.Name;
				RepId = salesRep.Id;
				TenantId = salesRep.TenantId;
				Inactive = salesRep.Inactive;
				Internal = salesRep.Internal;
				NoAccess = salesRep.NoAccess;
				// MainGroupId is exposed as OrgGroupId, and GroupIds holds the same array instance
				// that salesRep.Groups returned, which may be null.
				_orgGroupId = salesRep.MainGroupId;
				_groupIds = salesRep.Groups;
			}

			/// <summary>
			/// Returns a <see cref="System.String"/> that represents this instance.
			/// </summary>
			/// <returns>The formatted rep identifier.</returns>
			public override string ToString()
			{
				return RepTools.FormatId(RepId);
			}
		}

		/// <summary>
		/// User descriptor.
		/// </summary>
		private class RepUserDescriptor: RepDescriptorBase, IRepUserDescriptor
		{
			/// <summary>
			/// Both ids stay -1 until From fills them from a SalesRep.
			/// </summary>
			private int _deputyId = -1;
			private int _superiorId = -1;
			
			public int SuperiorId
			{
				get {return _superiorId;}
			}

			public int DeputyId
			{
				get {return _deputyId;}
			}

			/// <summary>
			/// Fills the values from the specified rep.
			/// </summary>
			/// <param name="salesRep">The sales rep.</param>
			public override void From(SalesRep salesRep)
			{
				base.From(salesRep);
				_deputyId = salesRep.DeputyId;
				// SuperiorId is filled from the rep's LeaderId, the same source field that
				// RepGroupDescriptor uses for LeaderId.
				_superiorId = salesRep.LeaderId;
			}
		}

		/// <summary>
		/// Group descriptor.
		/// </summary>
		private class RepGroupDescriptor: RepDescriptorBase, IRepGroupDescriptor
		{
			private int _leaderId;

			public int LeaderId
			{
				get {return _leaderId;}
			}

			/// <summary>
			/// Fills the values from the specified group descriptor.
			/// </summary>
			/// <param name="salesRep">The sales rep.</param>
			public override void From(SalesRep salesRep)
			{
				base.From(salesRep);
				_leaderId = salesRep.LeaderId;
			}
		}

		/// <summary>
		/// Resource descriptor.
		/// </summary>
		private class RepResourceDescriptor: RepDescriptorBase, IRepResourceDescriptor {}
	}
}
