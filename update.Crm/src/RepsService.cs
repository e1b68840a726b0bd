/*
 * Gives access to reps (users, groups and resources) stored in info area "ID", combining query
 * results with session data. Init stores the service locator once and Dispose clears it; every
 * instance lookup uses it, so calls must come between the two. Query-based lookups build a command
 * through ConstructRepQueryCommand, add type, name, inactive and internal filters, select
 * RepFieldIds, and turn each row into a user, group or resource descriptor through
 * CreateRepDescriptor. Group members and single reps come from the session instead, and group
 * members can be narrowed by an extra query. Working times are read from the rep record and can be
 * normalized by ValidateWorkingTimes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Catalogs;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm
{
  /// <summary>
  /// Service provides means to access reps.
  /// </summary>
  [Export(typeof(IRepsService), Scope = "update/Session/CrmBase")]
  sealed class RepsService : IRepsService, IInitAndDisposableService
	{
    /// <summary>
    /// Set by Init and cleared by Dispose; all instance lookups go through it, so using the service
    /// outside that window dereferences null.
    /// </summary>
    private IServiceLocator _services;

    /// <summary>
    /// Static cache shared by every instance, filled on first access to RepFieldIds.
    /// </summary>
    private static int[] _repFieldIds;

    /// <summary>
    /// Substituted wherever a caller passes null options, so name and list lookups then exclude
    /// inactive and internal reps according to its defaults.
    /// </summary>
    private static readonly FindRepsOptions _defaultFindRepsOptions = new FindRepsOptions();

    #region Constructors and destructor

    public void Init(IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");

      // A second Init is rejected so the stored locator is never silently replaced.
      if (_services != null)
        throw new InvalidOperationException("The service has already been initialized.");

      _services = services;
    }

    public void Dispose()
    {
      _services = null;

			GC.SuppressFinalize(this);
    }

    #endregion

    #region IRepsService

    public IReps CreateDictionary()
		{
			Reps reps = new Reps(_services);
			// Reps must be initialized before it is handed out; the caller gets a ready
			// dictionary.
			reps.Init();
			return reps;
		}

		public IDictionary<int, IRepDescriptorBase> Find(FindRepsOptions options)
		{
			// A null name adds no name condition, so this returns every rep passing the option
			// filters.
			return FindByName(null, options);
		}

		/// <summary>
		/// Finds a collection of reps by name.
		/// </summary>
		/// <param name="name">The name of the reps to find. If <b>null</b> all matches.</param>
		/// <param name="options">The control parameters for the find operation.</param>
		/// <returns>The collection of reps matching the search expression.</returns>
		public IDictionary<int, IRepDescriptorBase> FindByName(string name, FindRepsOptions options)
		{ 
			if (options == null)
				options = _defaultFindRepsOptions;

			IQueryCommand query = GetByNameQuery(name, options);

			// Paging offsets from the options are discarded here, so FindByName always starts at
			// the first row while MaxRows still limits the count.
			query.SkipRows = 0;

			// If several rows share a RepId, the last one read is kept.
			return CreateByNameResult(query.Execute(_services)).ToDictionaryLastKeyWins(rep => rep.RepId);
		}

		public IFindSkipResult<IRepDescriptorBase> ListByName(string name, FindRepsOptions options)
		{
			if (options == null)
				options = _defaultFindRepsOptions;

			IQueryCommand query = GetByNameQuery(name, options);

			query.Statement.Root.OrderBy(3);

			IQueryResultSet resultSet = query.Execute(_services);

			// Skipped echoes the SkipRows value the query ran with, which for this path still
			// comes from the options.
			return new FindResult<IRepDescriptorBase>
						 {
							 Items = CreateByNameResult(resultSet).ToList(),
							 MoreExist = resultSet.MoreRowsExist,
							 Skipped = query.SkipRows
						 };
		}

		private static IQueryCommand GetByNameQuery(string name, FindRepsOptions options)
		{
			if (options == null)
				options = _defaultFindRepsOptions;

			IQueryCommand query = ConstructRepQueryCommand(options.QueryStatement);

			// Filters below are combined with whatever filter the caller's statement already
			// carries, so caller conditions stay in force.
			IFilterNode filter = query.Statement.Root.Filter;

      // Each requested type adds an equality on the type field, ORed together; for example RepUser
      // plus RepGroup gives Type = RepUser OR Type = RepGroup, which is then ANDed with the
      // existing filter.
      if (options.RepTypes != null)
			{
        IFilterNode typesFilter = null;
        if ((options.RepTypes & FindRepTypes.RepUser) != 0)
					typesFilter = Filter.Equals(RepFields.Type, (int)RepUserType.RepUser);
        if ((options.RepTypes & FindRepTypes.RepResource) != 0)
					typesFilter = Filter.Combine(BooleanOperator.Or, typesFilter, Filter.Equals(RepFields.Type, (int)RepUserType.RepResource));
        if ((options.RepTypes & FindRepTypes.RepGroup) != 0)
          typesFilter = Filter.Combine(BooleanOperator.Or, typesFilter, Filter.Equals(RepFields.Type, (int)RepUserType.RepGroup));

				filter = Filter.Combine(BooleanOperator.And, typesFilter, filter);
			}


			if (name != null)
			{
				// Name matching is an exact equality on the name field.
				filter = Filter.Combine(BooleanOperator.And, filter, Filter.Equals(RepFields.Name, name));
			}

			// Inactive and internal reps are excluded unless the options ask for them.
			if (!options.IncludeInactive)
			{
				filter = Filter.Combine(BooleanOperator.And, filter, Filter.Equals(RepFields.Inactive, false));
			}
			if (!options.IncludeInternal)
			{
				filter = Filter.Combine(BooleanOperator.And, filter, Filter.Equals(RepFields.Internal, false));
			}

			// Every query selects the same field set so the descriptors' From methods find all
			// values they read; results are ordered by name.
			query.Statement.Root.Select(RepFieldIds).Where(filter).OrderBy(RepFields.Name);

			query.CatalogValueEncoding = CatalogValueEncoding.InvariantIndex;
			query.MaxRows = options.MaxRows;
			query.SkipRows = options.SkipRows;
			
			return query;
		}//GetByNameQuery(..)

    /// <summary>
    /// Converts the business objects into rep descriptors.
    /// </summary>
    private static IEnumerable<IRepDescriptorBase> CreateByNameResult(IQueryResultSet rs)
    {
      // The column named after the root alias holds the rep record of each row; rows whose type is
      // not user, group or resource produce no descriptor and are skipped.
      int recordIndex = rs.Columns.ToColumnIndex(rs.Statement.Root.Alias);

      foreach (IResultSetRow row in rs.Rows)
      {
        var item = CreateRepDescriptor(row[recordIndex]);

        if (item != null)
          yield return item;
      }
    }//CreateByNameResult(..)

    /// <summary>
    /// Finds rep members of the specified group.
    /// </summary>
    /// <param name="repGroupId">The group ID.</param>
    /// <param name="options">Specifies options used to control how the result should be constructed.</param>
		/// <returns>A dictionary with rep descriptors on successful lookup or an empty dictionary if no members are found.</returns>
		public IDictionary<int, IRepDescriptorBase> FindGroupMembers(int repGroupId, FindRepGroupMembersOptions options)
		{
      var session = _services.Get<ISession>();
			// Members come from the session, not from a query, and are filtered in code below.
			SalesRep[] groupMembers = session.GetGroupMembers(repGroupId, GetSalesRepsMask.All);
			var members = new List<IRepDescriptorBase>(groupMembers.Length);

			foreach (SalesRep currentMember in groupMembers)
			{
        // never get no access users...
        if (currentMember.NoAccess)
          continue;

        if (currentMember.Inactive && !options.IncludeInactive)
          continue;

        if (currentMember.Internal && !options.IncludeInternal)
          continue;

        // Each member type is kept only when its include flag is set.
        if (currentMember.Type == SalesRepType.RepGroup && !options.IncludeGroups)
          continue;
        if (currentMember.Type == SalesRepType.RepResource && !options.IncludeResources)
          continue;
        if (currentMember.Type == SalesRepType.RepUser && !options.IncludeReps)
          continue;

        var memberDescriptor = Reps.ToRepDescriptor(currentMember);

        if (memberDescriptor != null)
					members.Add(memberDescriptor);
			}

      // Null when the options carry no query statement; the member list is then returned
      // unfiltered.
      var queryResults = QueryRepsByFilter(options);

      return ConjunctMembersAndQueryResult(members, queryResults).ToDictionary(m => m.RepId);
    }

    private IQueryResultSet QueryRepsByFilter(FindRepGroupMembersOptions options)
    {
      if (options.QueryStatement == null)
        return null;

      // The group options are copied into find options with no name, so the query applies the
      // type, inactive and internal rules to the caller's statement.
      var queryOptions = new FindRepsOptions(options)
                         {
                           QueryStatement = options.QueryStatement,
                           RepTypes = options.RepTypes
                         };

      var query = GetByNameQuery(null, queryOptions);

      return query.Execute(_services);
    }

    private static IEnumerable<IRepDescriptorBase> ConjunctMembersAndQueryResult(IEnumerable<IRepDescriptorBase> members, IResultSet resultSet)
    {
      // No query result means no narrowing; a query with zero rows means no member survives.
      if (resultSet == null || resultSet.Rows == null)
			  return members;

      if (resultSet.Rows.Count == 0)
			  return Enumerable.Empty<IRepDescriptorBase>();

      // Rep ids are parsed from the first value of the first column, with the current culture;
      // rows whose first column is null are ignored.
      var repIds = resultSet.Rows.Where(row => row[0] != null).Select(row => Int32.Parse(row[0].Get(0), CultureInfo.CurrentCulture)).ToSet();

      return members.Where(member => repIds.Contains(member.RepId));
		}//ConjunctMembersAndQueryResult(..)

    /// <summary>
    /// Finds the direct subordinates of the specified reps.
    /// </summary>
		/// <returns>An empty list in case the superior has no subordinates.</returns>
		public IDictionary<int, IRepDescriptorBase> FindSubordinatesOf(IEnumerable<int> repIds, FindRepsSubordinateOptions options)
    {
      // Each rep id becomes a condition on SuperiorId; the ids are queried in batches of fifty.
      if (repIds == null)
					throw new ArgumentNullException("repIds");

      // Stays null when both inactive and internal reps are wanted, so only the superior condition
      // applies.
      IFilterNode filterBase = null;
      if (!options.IncludeInactive)
      {
        filterBase = Filter.Equals(RepFields.Inactive, false);
      }
      if (!options.IncludeInternal)
      {
        filterBase = Filter.Combine(BooleanOperator.And, filterBase, Filter.Equals(RepFields.Internal, false));
      }

      List<IRepDescriptorBase> subordinates = new List<IRepDescriptorBase>();
      IFilterNode filter = null;
      int cnt = 0;

      foreach (int repId in repIds)
      {
        filter = Filter.Combine(BooleanOperator.Or, filter, Filter.Equals(RepFields.SuperiorId, repId));
        cnt++;
        // With 120 ids this runs three queries of 50, 50 and 20 conditions; the remainder is
        // handled after the loop.
        if (cnt >= 50)
        {
          subordinates.AddRange(ConstructAndExecuteCommand(options.QueryStatement, filterBase, filter));
          filter = null;
          if (filterBase != null)
            filterBase = (IFilterNode)((ICloneable)filterBase).Clone();
          cnt = 0;
        }
      }

      if (filter != null)
        subordinates.AddRange(ConstructAndExecuteCommand(options.QueryStatement, filterBase, filter));
      // A rep found in several batches is kept once, with the last occurrence winning.
      return subordinates.ToDictionaryLastKeyWins(rep => rep.RepId);
    }

    private IEnumerable<IRepDescriptorBase> ConstructAndExecuteCommand(IQueryStatement statement, IFilterNode filterBase, IFilterNode filter)
    {
      IQueryCommand query = ConstructRepQueryCommand(statement);

      query.CatalogValueEncoding = CatalogValueEncoding.InvariantIndex;
      query.MaxRows = 1073741823; // we don't want to restrict the result

      IFilterNode filter1 = query.Statement.Root.Filter;
      // The statement's own filter, the base filter and the batch's OR group are all ANDed.
      query.Statement.Root.Select(RepFieldIds).Where(Filter.Combine(BooleanOperator.And, filter1, Filter.Combine(BooleanOperator.And, filterBase, filter)));

      return ExecuteCommand(query);
    }

    private IEnumerable<IRepDescriptorBase> ExecuteCommand(IQueryCommand command)
    {
      // This is an iterator, so the query runs only when the caller first enumerates the result.
      IQueryResultSet result = command.Execute(_services);

      if (result != null && result.Rows.Count > 0)
      {
        foreach (IResultSetRow row in result.Rows)
          if (row[0] != null)
          {
            // Column 0 holds the rep record; unknown rep types yield null and are skipped.
            var item = CreateRepDescriptor(row[0]);
            if (item != null)
              yield return item;
          }
      }
    }

    public IDictionary<int, IRepDescriptorBase> FindSuperiors(FindRepsSuperiorOptions options)
		{
      // Null options are replaced by fresh defaults.
      if (options == null)
			options = new FindRepsSuperiorOptions();

      IQueryCommand query = ConstructRepQueryCommand(options.QueryStatement);

      // Only reps whose SuperiorId is 0 are selected; inactive and internal ones are further
      // excluded unless requested.
      FilterNodeBase filter = Filter.Equals(RepFields.SuperiorId, 0);
      if (!options.IncludeInactive)
      {
        filter &= Filter.Equals(RepFields.Inactive, false);
      }
      if (!options.IncludeInternal)
      {
        filter &= Filter.Equals(RepFields.Internal, false);
      }

      IFilterNode filter1 = query.Statement.Root.Filter;
      query.Statement.Root.Select(RepFieldIds).Where(Filter.Combine(BooleanOperator.And, filter1, filter)).OrderBy(RepFields.Name);

      query.CatalogValueEncoding = CatalogValueEncoding.InvariantIndex;
      query.MaxRows = 1073741823; // we don't want to restrict the result

      return ExecuteCommand(query).ToDictionary(r => r.RepId);
    }

    #region Rep info

    public IList<int> GetGroupIdsOf(int repId)
    {
      return _services.Get<ISession>().GetGroupsForMember(repId);
    }

    /// <summary>
    /// Gets the repids of all reps referenced by the specified record.
    /// </summary>
    public IList<int> GetRepIds(RecordUid recordUid)
    {
      // The uid must be valid because its info area and record id are both used below.
      if (!recordUid.IsValid)
				throw new ArgumentException("The record uid must be valid.", "recordUid");

      IInfoAreaService infoArea = _services.GetInfoAreaService(recordUid.InfoAreaId);

      //Get the set of all fields to check
      List<int> fieldIds = new List<int>();

      // Only link-typed rep fields of the record's info area are read.
      foreach (IFieldSchema field in infoArea.Schema.Fields)
      {
        if (field.IsRepField() && field.DataType == FieldDataType.Link)
          fieldIds.Add(field.FieldId);
      }

			List<int> reps = new List<int>();

      // With no such fields the record is not read at all and an empty list is returned.
      if (fieldIds.Count <= 0)
				return reps;

      //Load all specified fields
      var record = infoArea.Read(recordUid.RecordId, fieldIds);

      //Check whether any of the read fields contains a rep id
      foreach (int fid in fieldIds)
      {
        // A missing or zero value counts as no rep; each rep id appears once, in the order of the
        // first field naming it.
        int repId = record.GetInt32(fid, 0);

        if (repId != 0 && !reps.Contains(repId))
          reps.Add(repId);
      }

			return reps;
		}//GetRepIds(..)
    
    /// <summary>
		/// Returns the ids of all reps having the specified rep as their deputy.
		/// </summary>
		public IList<int> WhoseDeputyIs(int deputyRepId)
		{
      IFindCommand findCommand = _services.GetInfoAreaService("ID").CreateCommand<IFindCommand>();
			// Selects only RepId of reps in info area "ID" whose DeputeId equals the given id.
			findCommand.Where(Filter.Equals(RepFields.DeputeId, Filter.Value(deputyRepId)))
				.LimitTo(-1)
				.Select(RepFields.RepId)
				.Execute();

      List<int> reps = new List<int>();

      foreach (IBusinessObject repBo in findCommand.Results)
				reps.Add(repBo.GetInt32(RepFields.RepId, 0));

      return reps;
		}//WhoseDeputyIs(..)


    public RepWorkingTimes GetWorkingTimes(int repId)
    {
      var recordUid = RecordUid.From("ID", RecordId.FromInt64(repId));

			RepUser repUser = _services.From(recordUid).Select
			(
				RepFields.IndividualWorkingTime,
				RepFields.Calendar,
        RepFields.MofromAm, RepFields.MotoAm, RepFields.MofromPm, RepFields.MotoPm,
				RepFields.TufromAm, RepFields.TutoAm, RepFields.TufromPm, RepFields.TutoPm,
				RepFields.WefromAm, RepFields.WetoAm, RepFields.WefromPm, RepFields.WetoPm,
				RepFields.ThfromAm, RepFields.ThtoAm, RepFields.ThfromPm, RepFields.ThtoPm,
				RepFields.FrfromAm, RepFields.FrtoAm, RepFields.FrfromPm, RepFields.FrtoPm,
				RepFields.SafromAm, RepFields.SatoAm, RepFields.SafromPm, RepFields.SatoPm,
				RepFields.SufromAm, RepFields.SutoAm, RepFields.SufromPm, RepFields.SutoPm
      ).Execute().As<RepUser>();

      // A rep id with no readable record yields null rather than an empty result.
      if (repUser == null)
				return null;

      RepWorkingTimes rwt = new RepWorkingTimes {RepId = repId, Calendar = repUser.Calendar};

      // Days is null unless the rep has individual working times, so callers must then rely on
      // Calendar.
      var days = repUser.IndividualWorkingTime ? new Dictionary<DayOfWeek, WorkingTimes>()
					{
						{DayOfWeek.Monday, new WorkingTimes(repUser.Mofromam, repUser.Motoam, repUser.Mofrompm, repUser.Motopm)},
						{DayOfWeek.Tuesday, new WorkingTimes(repUser.Tufromam, repUser.Tutoam, repUser.Tufrompm, repUser.Tutopm)},
						{DayOfWeek.Wednesday, new WorkingTimes(repUser.Wefromam, repUser.Wetoam, repUser.Wefrompm, repUser.Wetopm)},
						{DayOfWeek.Thursday, new WorkingTimes(repUser.Thfromam, repUser.Thtoam, repUser.Thfrompm, repUser.Thtopm)},
						{DayOfWeek.Friday, new WorkingTimes(repUser.Frfromam, repUser.Frtoam, repUser.Frfrompm, repUser.Frtopm)},
						{DayOfWeek.Saturday, new WorkingTimes(repUser.Safromam, repUser.Satoam, repUser.Safrompm, repUser.Satopm)},
						{DayOfWeek.Sunday, new WorkingTimes(repUser.Sufromam, repUser.Sutoam, repUser.Sufrompm, repUser.Sutopm)}
					} : null;

      rwt.Days = days;

      return rwt;
    }//GetWorkingTimes(..)

    /// <summary>
    /// TimeSpan.Zero means an unset bound; missing bounds are filled from the other period or the
    /// defaults, and the periods are ordered by start.
    /// </summary>
    public WorkingTimes ValidateWorkingTimes(WorkingTimes workingTimes, TimeSpan defaultStart, TimeSpan defaultEnd)
    {
      TimeSpan start1 = workingTimes.FromAm;
      TimeSpan end1 = workingTimes.ToAm;

      TimeSpan start2 = workingTimes.FromPm;
      TimeSpan end2 = workingTimes.ToPm;

      //First period:

      if (start1 == TimeSpan.Zero && end1 != TimeSpan.Zero)
      {
        // An AM period with only an end gets the default start.
        start1 = defaultStart;
      }
      else if (start1 != TimeSpan.Zero && end1 == TimeSpan.Zero)
      {
        // An AM period with only a start ends where the PM period starts, else where it ends, else
        // at defaultEnd; for example 8:00, unset, 13:00, unset gives AM 8:00 to 13:00.
        if (start2 != TimeSpan.Zero)
					end1 = start2;
				else if (end2 != TimeSpan.Zero)
					end1 = end2;
				else
					end1 = defaultEnd;
      }

      //Second period:
      if (start2 == TimeSpan.Zero && end2 != TimeSpan.Zero)
      {
				// A PM period with only an end starts where the AM period ends, or at defaultStart
				// when that is unset.
				if (end1 != TimeSpan.Zero)
					start2 = end1;
				else
					start2 = defaultStart;
      }
      else if (start2 != TimeSpan.Zero && end2 == TimeSpan.Zero)
      {
        // Continuing the example, PM 13:00 with no end becomes 13:00 to defaultEnd, say 17:00.
        end2 = defaultEnd;
      }

      // If the PM period starts earlier, the two periods are swapped whole; AM 14:00 to 18:00 with
      // PM 9:00 to 12:00 becomes 9:00 to 12:00 and 14:00 to 18:00.
      if (start2 < start1)
      {
        TimeSpan tmp = start2;
        TimeSpan tmp2 = end2;

        start2 = start1;
        end2 = end1;

        start1 = tmp;
        end1 = tmp2;
			}

      return new WorkingTimes(start1, end1, start2, end2);
    }//ValidateWorkingTimes(..)

    #endregion

    /// <summary>
    /// Reads a rep.
    /// If options are specified then it is determined whether to include inactive and internal reps.
    /// If no options are specified the rep is returned even if it is inactive or internal.
    /// Reps without access are never returned.
    /// </summary>
		/// <param name="repId">RepId of rep to be read.</param>
		/// <param name="options">Controls how rep is read.</param>
		public IRepDescriptorBase Read(int repId, ReadRepsOptions options)
    {
      var session = _services.Get<ISession>();
      SalesRep rep = session.GetSalesRep(repId);
			if (rep == null)
				return null;
			// With null options inactive and internal reps are returned; options can exclude each
			// of them.
			if (options != null)
			{
				if (rep.Inactive && !options.IncludeInactive)
					return null;
				if (rep.Internal && !options.IncludeInternal)
					return null;
			}

      // Reps without access are never returned, whatever the options say.
      return rep.NoAccess ? null : Reps.ToRepDescriptor(rep);
		}//Read(..)

    private static IRepDescriptorBase CreateRepDescriptor(IBusinessObject bo)
    {
      // The type field is read as an integer with default 0; types other than user, group or
      // resource give no descriptor.
      var repUserType = (RepUserType)bo.GetInt32(RepFields.Type, 0);

      var descriptor = CreateRepDescriptor(repUserType);

      if (descriptor == null)
        return null;

      descriptor.From(bo);

      return descriptor;
    }

    private static RepDescriptorBase CreateRepDescriptor(RepUserType repUserType)
    {
      switch (repUserType)
      {
        case RepUserType.RepUser:
          return new RepUserDescriptor();

        case RepUserType.RepGroup:
          return new RepGroupDescriptor();

        case RepUserType.RepResource:
          return new RepResourceDescriptor();
        
        default:
          return null;
      }
    }

		/// <summary>
		/// Covers the fields read by all three descriptor kinds, including deputy, superior and
		/// leader.
		/// </summary>
		private static int[] RepFieldIds
		{
			get { 
				
				if (_repFieldIds ==null)
				{
					_repFieldIds = new int[]
					{
						RepFields.RepId, 
						RepFields.OrgGroupId, 
						RepFields.Name, 
						RepFields.Type, 
						RepFields.SuperiorId, 
						RepFields.DeputeId, 
						RepFields.Inactive, 
						RepFields.Internal,
						RepFields.Tenant, 
						RepFields.LeaderId
					};
				}

				return _repFieldIds; 
			}
		}

		

    private static IQueryCommand ConstructRepQueryCommand(IQueryStatement statement)
    {
      IQueryCommand query;

      if (statement == null)
      {
				query = new QueryCommand();
				query.Statement.From("ID");
			}
      else
      {
				// A caller's statement must be rooted at "ID", otherwise NotSupportedException is
				// thrown.
				query = new QueryCommand { Statement = statement };

				if (query.Statement.Root.InfoAreaId != "ID")
					throw new NotSupportedException("Failed to retrieve rep users. The provided query statement does not have info area 'ID' as its root!");
			}

      return query;
    }//ConstructRepQueryCommand(..)

		
    #endregion

		#region IRepDescriptors

    /// <summary>
    /// From fills the fields common to all rep kinds; NoAccess is not set by From, so descriptors
    /// built from query rows keep false.
    /// </summary>
    private abstract class RepDescriptorBase : IRepDescriptorBase
		{
			private int _orgGroupId;

			public int OrgGroupId
			{
				get { return _orgGroupId; }
        set { _orgGroupId = value; }
			}
      
			public string Name { get; set; }
			
			public int RepId { get; set; }

			public int TenantId { get; set; }

			public bool Inactive { get; set; }

			public bool Internal { get; set; }

			public bool NoAccess { get; set; }

      public virtual void From(IBusinessObject repUser)
      {
        if (repUser == null)
					throw new ArgumentNullException("repUser");

        RepId = repUser.GetInt32(RepFields.RepId, 0);
        Name = repUser.Get(RepFields.Name);
        TenantId = repUser.GetInt32(RepFields.Tenant, 0);
        Inactive = repUser.GetBoolean(RepFields.Inactive);
        Internal = repUser.GetBoolean(RepFields.Internal);

        _orgGroupId = repUser.GetInt32(RepFields.OrgGroupId, 0);
			}
		}

		private class RepUserDescriptor : RepDescriptorBase, IRepUserDescriptor
		{
			/// <summary>
			/// -1 until From runs; afterwards missing deputy or superior values read as 0.
			/// </summary>
			private int _deputyId = -1;

			private int _superiorId = -1;

			public int SuperiorId { get { return _superiorId; } }
			
			public int DeputyId { get { return _deputyId; } }

      public override void From(IBusinessObject repUser)
			{
				base.From(repUser);

        _deputyId = repUser.GetInt32(RepFields.DeputeId, 0);
        _superiorId = repUser.GetInt32(RepFields.SuperiorId, 0);
			}
		}

		private class RepGroupDescriptor : RepDescriptorBase, IRepGroupDescriptor
		{
			private int _leaderId;

			public int LeaderId { get { return _leaderId; } }

      public override void From(IBusinessObject repUser)
      {
        base.From(repUser);

        // A group without a leader value gets 0.
        _leaderId = repUser.GetInt32(RepFields.LeaderId, 0);
			}
		}

		private class RepResourceDescriptor : RepDescriptorBase, IRepResourceDescriptor
		{}
    #endregion
  }

}
