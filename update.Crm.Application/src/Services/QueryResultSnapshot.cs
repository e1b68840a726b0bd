using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Views;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.InfoAreaServices;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    internal class QueryResultSnapshot : IQueryResultSnapshot, ICommandProvider
    {
        private update.Crm.Contracts.Data.IQueryCommand _queryCommand;
        private update.Crm.Contracts.BusinessObjects.IBusinessObject _queryResult;
        private SortedList<int, update.Crm.Data.BusinessObjectTemplate> _templates;
        private readonly update.Lib.Contracts.Services.IServiceLocator _services;
        private readonly update.Lib.Contracts.ITypeConverter _typeConverter;

        public const int MaxQueryResultColumnGroups = 100;

        public QueryResultSnapshot(update.Lib.Contracts.Services.IServiceLocator services)
        {
            _services = services;
            _typeConverter = _services.Get<update.Lib.Contracts.ITypeConverter>();
        }

        /// <summary>
        /// Creates a command.
        /// </summary>
        /// <typeparam name="T">Command type</typeparam>
        /// <returns>Command</returns>
        public T CreateCommand<T>() where T : ICommand
        {
            ICommand command = null;

            // Only IQueryResultSnapshotFindCommand is supported, and any other T throws
            // NotSupportedException.
            if (typeof(T).Equals(typeof(IQueryResultSnapshotFindCommand)))
            {
                command = new FindCommand(this);
            }

            if (command == null)
            {
                throw new System.NotSupportedException("A command with the specified type is not supported.");
            }

            return (T)command;
        }

        private sealed class FindCommand : IQueryResultSnapshotFindCommand
        {
            private readonly QueryResultSnapshot _snapshot;
            private readonly update.Lib.Contracts.Services.IServiceLocator _services;

            private IList<update.Crm.Contracts.BusinessObjects.IBusinessObject[]> _results;
            private IQueryResultSet _resultSet;
            private int _skippedRows;

            public FindCommand(QueryResultSnapshot snapshot)
            {
                _snapshot = snapshot;
                _services = snapshot._services;
                CatalogValueEncoding = update.Crm.Contracts.CatalogValueEncoding.StorageValue;
                VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.AllowEmptyResult;
            }

            public int MaxRows { get; set; }

            public int SkipRows { get; set; }

            public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

            public update.Crm.Contracts.CatalogValueEncoding CatalogValueEncoding { get; set; }

            public IFilterNode RowFilter { get; set; }

            public bool MoreRowsExist { get; private set; }

            public IQueryResultSet ResultSet
            {
                get
                {
                    // Built on first read after each Execute and cached. If it is read before
                    // Execute, it is an empty set because _results is still null.
                    if (_resultSet == null)
                    {
                        _resultSet = CreateResultsSet();
                    }

                    return _resultSet;
                }
            }

            public IQueryResultSet Execute()
            {
                ((update.Lib.Contracts.ICommand)this).Execute();
                return ResultSet;
            }

            void update.Lib.Contracts.ICommand.Execute()
            {
                // Reads the stored result rows of this query result, ordered by field 2 and paged
                // by MaxRows and SkipRows.
                var query = _services.FromInfoArea("Q3")
                    .ReturnCatalogsAs(CatalogValueEncoding)
                    .Select(2, 3, 4, 5)
                    .OrderBy(2)
                    .LinkedTo(_snapshot._queryResult.AsLink())
                    .LimitTo(MaxRows)
                    .SkipInitial(SkipRows);

                if (RowFilter != null)
                {
                    query.Where(RowFilter);
                }

                query.Execute();

                // Lazy execution cannot be used here because of the need to
                // access the (recordid) overflow information here.
                var topIns = query.Results;
                MoreRowsExist = ((IQueryResultSetListView)topIns).ResultSet.MoreRowsExist;
                _skippedRows = ((IQueryResultSetListView)topIns).ResultSet.SkippedRows;

                var results = new List<update.Crm.Contracts.BusinessObjects.IBusinessObject[]>();

                // Read qids for query result columns
                RecordId[][] recordIds = ReadQueryResultRecordIds(topIns, results);

                // Read records using overflow information
                ReadResultRecords(recordIds, results);

                _results = results;
                _resultSet = null;
            }

            /// <summary>
            /// Reads multiple record ids for each column of the given query result rows.
            /// </summary>
            /// <remarks>
            /// Uses the templates of the query result to read the record ids of the result columns,
            /// limited to <see cref="MaxQueryResultColumnGroups"/> entries per row.
            /// </remarks>
            /// <param name="queryResultRows">Query Result rows. (Column #0)</param>
            /// <param name="results">Read query result results. Read initialized with query result rows first. Expanded in place with additional columns.</param>
            /// <returns>An records vs. recordids overflow array, of formwat [overflow][record]</returns>
            private RecordId[][] ReadQueryResultRecordIds(IList<update.Crm.Contracts.BusinessObjects.IBusinessObject> queryResultRows, ICollection<update.Crm.Contracts.BusinessObjects.IBusinessObject[]> results)
            {
                if (queryResultRows == null)
                {
                    throw new ArgumentNullException("queryResultRows");
                }

                // Init must have run, because it fills _templates.
                var templates = _snapshot._templates;
                if (templates == null)
                {
                    throw new InvalidOperationException("Cannot read query result record ids without a query result template.");
                }

                var resultRowCount = queryResultRows.Count;
                var templateCount = 0;
                // Link result row indexes to output column indexes.
                var resultIndexMap = new SortedList<int, int>();

                // Template keys are ascending in a SortedList, so the overflow index of each
                // result index equals its position in _templates.Values. ReadResultRecords relies
                // on this.
                foreach (var template in templates)
                {
                    resultIndexMap.Add(template.Key, templateCount++);
                }

                // Predefine ouput matrix. [overflow][Row]
                var recordIds = new RecordId[templateCount][];
                for (var i = 0; i < templateCount; i++)
                {
                    recordIds[i] = new RecordId[resultRowCount];
                }

                var queryResultInfoArea = _services.GetInfoAreaService("Q4");

                for (var queryResultIndex = 0; queryResultIndex < queryResultRows.Count; queryResultIndex++)
                {
                    var queryResultRow = queryResultRows[queryResultIndex];

                    var findCommand = queryResultInfoArea.CreateCommand<IFindCommand>();
                    // Reads at most MaxQueryResultColumnGroups column entries per row. Entries
                    // beyond that limit stay unresolved.
                    findCommand.Select(4, 3)
                        .LinkedTo(queryResultRow.AsLink())
                        .OrderBy(3)
                        .LimitTo(QueryResultSnapshot.MaxQueryResultColumnGroups)
                        .Execute();

                    foreach (var positionQueryResult in findCommand.Results)
                    {
                        var resultIndex = positionQueryResult.GetInt32(3, 0);

                        int overflowIndex;
                        // Columns whose result index has no template are skipped. Their slot keeps
                        // its default RecordId and later receives a blank business object.
                        if (resultIndex < 0 || resultIndexMap.TryGetValue(resultIndex, out overflowIndex) == false)
                        {
                            continue;
                        }

                        RecordId recordId = RecordId.FromString(positionQueryResult.Get(4));
                        recordIds[overflowIndex][queryResultIndex] = recordId;
                    }

                    // Slot 0 holds the query result row, and slots 1..templateCount hold one
                    // record per template in key order. ReadResultRecords writes to i + 1 to
                    // match.
                    var result = new update.Crm.Contracts.BusinessObjects.IBusinessObject[templateCount + 1];
                    result[0] = queryResultRow;

                    results.Add(result);
                }

                return recordIds;
            }

            /// <summary>
            /// Reads the resulting records based on the previously given record ids
            /// and adds them to the query result rows in memory.
            /// </summary>
            /// <param name="recordIds">Record ids</param>
            /// <param name="results">Input and output of the query result rows. Expanded inline with read business objects.</param>
            private void ReadResultRecords(IList<RecordId[]> recordIds, IList<update.Crm.Contracts.BusinessObjects.IBusinessObject[]> results)
            {
                if (results == null || results.Count <= 0)
                {
                    return;
                }

                // Stack templates after they are assigned the result indexes
                var templates = _snapshot._templates.Values.ToArray();

                var columnCount = templates.Length;
                if (columnCount != recordIds.Count)
                {
                    throw new ArgumentException("The number of columns in the supplied arguments do not match!");
                }

                for (var i = 0; i < columnCount; i++)
                {
                    var readManyCommand = new ReadManyCommand(_services);
                    readManyCommand.CatalogValueEncoding = CatalogValueEncoding;
                    readManyCommand.VirtualInfoAreaReadMode = VirtualInfoAreaReadMode;
                    readManyCommand.RecordIds = new[] { recordIds[i] };
                    readManyCommand.Templates = new[] { templates[i] };
                    var businessObjectsList = readManyCommand.Execute();

                    for (var j = 0; j < recordIds[i].Length; j++)
                    {
                        update.Crm.Contracts.BusinessObjects.IBusinessObject businessObject = null;

                        var recordId = recordIds[i][j];

                        if (recordId.IsValid)
                        {
                            businessObject = FindBusinessObjectByRecordId(recordId, businessObjectsList);
                        }

                        // Rows whose record id is invalid or was not read still get an object of
                        // the column's info area, so every row has templateCount + 1 filled slots.
                        if (businessObject == null)
                        {
                            // create a blank business object for records that could not be read.
                            var businessObject_blank = new update.Crm.BusinessObjects.BusinessObject(templates[i].InfoArea, null);
                            results[j][i + 1] = businessObject_blank;
                        }
                        else
                        {
                            // Add first column is define with previous query result template (added in ReadQueryResultRecordIds)
                            results[j][i + 1] = businessObject;
                        }
                    }
                }
            }

            private static update.Crm.Contracts.BusinessObjects.IBusinessObject FindBusinessObjectByRecordId(RecordId recordId, IEnumerable<update.Crm.Contracts.BusinessObjects.IBusinessObject[]> results)
            {
                foreach (var businessObjects in results)
                {
                    var businessObject = businessObjects[0];
                    if (businessObject.Uid.RecordId.Equals(recordId))
                    {
                        return businessObject;
                    }
                }

                return null;
            }

            private IQueryResultSet CreateResultsSet()
            {
                var resultSet = new QueryResultSet(_snapshot.QueryCommand.Statement)
                {
                    MoreRowsExist = MoreRowsExist,
                    SkippedRows = _skippedRows,
                    CatalogValueEncoding = CatalogValueEncoding
                };

                if (_results == null)
                {
                    return resultSet;
                }

                foreach (var result in _results)
                {
                    resultSet.Rows.Add(result);
                }

                return resultSet;
            }
        }

        public update.Crm.Contracts.Data.IQueryCommand QueryCommand
        {
            get
            {
                if (_queryCommand == null)
                {
                    _queryCommand = BuildQueryCommand();
                }

                return _queryCommand;
            }
        }

        public update.Crm.Contracts.Services.QueryResultSnapshotDescription ReadDescription()
        {
            // Initial validations and read query result description
            if (_queryResult.Uid.RecordId.IsInvalid)
            {
                throw new ArgumentException("Operation 'ReadDescription' requires a valid record id.");
            }

            var queryResultDescription = _services.GetInfoAreaService("Q1")
                .Read(_queryResult.Uid.RecordId, new[] { 5, 2 });

            if (queryResultDescription == null)
            {
                throw new RecordNotFoundException(_queryResult.Uid);
            }

            return new QueryResultSnapshotDescription
            {
                Name = queryResultDescription.Get(2),
                Private = queryResultDescription.Get(5) == _typeConverter.ToString(true),
                Uid = queryResultDescription.Uid,
            };
        }

        public void Init(RecordId recordId)
        {
            _queryResult = new QueryResult(_services)
            {
                RecordId = recordId,
            };

            IFindResultsCollection query = _services.FromInfoArea("Q2")
				.Select(3, 5, 4)
                .OrderBy(3)
                .ThenBy(2)
				.LinkedTo(_queryResult.AsLink())
                .LimitTo(1000)
				.Execute();

			    _templates = new SortedList<int, update.Crm.Data.BusinessObjectTemplate>();
			var currentResultIndex = -1;
			update.Crm.Data.BusinessObjectTemplate querResultTemplate = null;

			foreach (var queryPos in query)
			{
				var resIndexStr = queryPos.Get(3);
				// An empty result index or output field index counts as 0.
				if (string.IsNullOrEmpty(resIndexStr))
				{
					resIndexStr = "0";
				}

				var ofIndexStr = queryPos.Get(5);
				if (string.IsNullOrEmpty(ofIndexStr))
				{
					ofIndexStr = "0";
				}

				// Parses with the current culture. A non-numeric value throws FormatException.
				var resIndex = int.Parse(resIndexStr, CultureInfo.CurrentCulture);
				var ofIndex = int.Parse(ofIndexStr, CultureInfo.CurrentCulture);
				var infoAreaId = queryPos.Get(4);

				// Rows arrive ordered by result index, so all output fields of one index are added
				// to the same template. If the same index appears again later, SortedList.Add
				// throws ArgumentException.
				if (currentResultIndex != resIndex)
				{
					querResultTemplate = new update.Crm.Data.BusinessObjectTemplate(_services.GetInfoAreaService(infoAreaId));
					_templates.Add(resIndex, querResultTemplate);
					currentResultIndex = resIndex;
				}

				if (querResultTemplate.OutputFields == null)
				{
					querResultTemplate.OutputFields = new OutputFieldsCollection(querResultTemplate.InfoArea);
				}

				querResultTemplate.OutputFields.Add(ofIndex);
			}
		}

        private update.Crm.Contracts.Data.IQueryCommand BuildQueryCommand()
        {
            var queryCommand = new update.Crm.Data.QueryCommand();
            var queryStatement = queryCommand.Statement;

            // Get query result columns
            queryStatement.From("Q3")
                .Select(2, 3, 4, 5);

            // Now we have to link in and find the query result columns
            foreach (var template in _templates.Values)
            {
                queryStatement.Root.With(template.InfoArea.InfoAreaId)
                    .Select(template.OutputFields);

                // Finally add the sort fields
                if (template.SortFields != null)
                {
                    queryStatement.SortFields.Add(template.SortFields);
                }
            }

            return queryCommand;
        }
    }

    /// <summary>
    /// Stores user settings in interest configuration records.
    /// </summary>
    [Export(typeof(IUserSettingsService), Scope = "update/Session/CrmBase/Logout")]
    public sealed class InterestConfigUserSettingsService : IUserSettingsService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InterestConfigUserSettingsService" /> class.
        /// </summary>
        /// <param name="services">The ServiceLocator.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><c>services</c> was <c>null</c>.</para>
        /// </exception>
        public InterestConfigUserSettingsService([NotNull] update.Lib.Contracts.Services.IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
            var infoareaSchema = _services.Get<update.Crm.Contracts.Schema.IDatabaseSchema>()["I9"];
            // Field lengths are read once per instance, and every chunk size and path check uses
            // them.
            _pathFieldLength = infoareaSchema[32].Length;
            _textFieldLength = infoareaSchema[33].Length;
        }

        private readonly IServiceLocator _services;
        private readonly int _textFieldLength;
        private readonly int _pathFieldLength;
        private update.Crm.BusinessObjects.Prospect _prospect;

        /// <summary>
        /// Caps every find at 1000 records, which bounds both the number of chunks read and the
        /// number of paths returned.
        /// </summary>
        private const int MaxRows = 1000;

        private const int SerializationVersion = 1;

        /// <summary>
        /// Find configuration values by its path.
        /// The path may contain '*' and '?'.
        /// </summary>
        /// <param name="path">Path to search for</param>
        /// <returns>Sequence of data facades with configuration values.</returns>
        public IEnumerable<KeyValuePair<string, string>> Find(string path)
        {
            // Find matches of path
            var finder = CreateFindCommand(path, true).Select(32, 33, 30, 29).Execute();
            return Deserialize(finder);
        }

        /// <summary>
        /// Reads value of the given setting.
        /// </summary>
        /// <param name="path">Path of the setting</param>
        /// <returns>Value</returns>
        public string Load(string path)
        {
            // Unlike Save and Delete, an empty or null path returns null here instead of throwing.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            ValidatePath(path);

            // Find matches of path exactly
            var finder = CreateFindCommand(path, false).Select(32, 33, 30, 29).Execute();

            foreach (var item in Deserialize(finder))
            {
                if (string.CompareOrdinal(path, item.Key) == 0)
                {
                    return item.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the value of the given setting.
        /// </summary>
        /// <param name="path">Path of the setting</param>
        /// <param name="value">Value</param>
        /// <remarks>
        /// This function does not compress blanks. Neither doe we strip leading or trailing blanks.
        /// </remarks>
        public void Save(string path, string value)
        {
            ValidatePath(path);

            // Find matches of path exactly
            var finder = CreateFindCommand(path, false);
            var results = finder.Execute();
            var n = results.Count;

            // Store information in chunks enclosed by '[' and ']'
            var reader = new StringChunkReader(value, _textFieldLength - 2 /* we need at least two bytes for our private border [] */);
            var prospect = GetProspect();

            var i = 0;

            // A null or empty value makes the reader report EOF at once, so no chunk is written
            // and every existing record falls through to the clearing loop below. Saving an empty
            // value therefore blanks the stored text but keeps the records.
            while (false == reader.EOF)
            {
                update.Crm.Contracts.BusinessObjects.IBusinessObject interestConfig;

                // The first n chunks overwrite existing records in group-index order. Further
                // chunks become new records.
                if (i < n)
                {
                    // Replace existing settings
                    interestConfig = results[i];

                    // Add value
                    SetText(interestConfig, reader);

                    // Set serialization version
                    interestConfig.Set(29, SerializationVersion);

                    // Set group index
                    interestConfig.Set(30, i);

                    if (RememberForRep())
                    {
                        var user = _services.Get<update.Crm.Contracts.ICrmBaseSession>().User;

                        if (user != null)
                        {
                            interestConfig.Set(34, user.RepId);
                        }
                    }

                    interestConfig.Update();
                }
                else
                {
                    // Insert as new setting
                    interestConfig = new InterestConfig(finder.InfoArea, null);

                    // Set the path
                    SetPath(interestConfig, path);

                    // Set serialization version
                    interestConfig.Set(29, SerializationVersion);

                    // Set group index
                    interestConfig.Set(30, i);

                    if (RememberForRep())
                    {
                        var user = _services.Get<update.Crm.Contracts.ICrmBaseSession>().User;

                        if (user != null)
                        {
                            interestConfig.Set(34, user.RepId);
                        }
                    }

                    // Add value
                    SetText(interestConfig, reader);

                    // Links the new record to the user's prospect so CreateFindCommand finds it
                    // through LinkedTo. Without a prospect, the record is created unlinked.
                    if (prospect != null)
                    {
                        interestConfig.New(prospect.AsLink());
                    }
                    else
                    {
                        interestConfig.New();
                    }
                }

                i++;
            }

            // Still persisted versions left?
            for (; i < n; i++)
            {
                var interestConfig = results[i];

                // Add value (must clear empty strings)
                ClearText(interestConfig);
                interestConfig.Set(29, SerializationVersion);

                // Set group index
                interestConfig.Set(30, i);

                if (RememberForRep())
                {
                    var user = _services.Get<update.Crm.Contracts.ICrmBaseSession>().User;

                    if (user != null)
                    {
                        interestConfig.Set(34, user.RepId);
                    }
                }

                interestConfig.Update();
            }
        }

        /// <summary>
        /// Removes the value of the given setting.
        /// </summary>
        /// <param name="path">Path of the setting</param>
        public void Delete(string path)
        {
            ValidatePath(path);

            var finder = CreateFindCommand(path, false);
            var results = finder.Execute();

            foreach (var data in results)
            {
                // Deletes every chunk record of the path, in line with the rep and prospect
                // scoping of CreateFindCommand.
                data.Delete();
            }
        }

        /// <summary>
        /// Gets the prospect of current logged on user or <c>null</c>.
        /// </summary>
        /// <remarks>
        /// Finds and caches a prospect for the current user.
        /// If there is no prospect one will 
        /// get created.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This operation is expensive")]
        [CanBeNull]
        private update.Crm.BusinessObjects.Prospect GetProspect()
        {
            if (_prospect != null)
            {
                return _prospect;
            }

            // Get current rep
            var user = _services.Get<update.Crm.Contracts.ICrmBaseSession>().User;
            if (user == null)
            {
                return null;
            }

            var rep = user.Rep as update.Crm.BusinessObjects.RepUser;
            if (rep == null)
            {
                return null;
            }

            // Get prospect
            var info = _services.GetInfoAreaService<update.Crm.InfoAreaServices.ProspectsService>("II");

            // Creates a prospect for the rep if none exists and caches the result. When there is
            // no user or rep, null is returned and not cached, so a later call tries again.
            _prospect = (info.FindFor(rep, new int[0])
                        ?? info.CreateFor(rep)).As<update.Crm.BusinessObjects.Prospect>();

            return _prospect;
        }

        private IFindCommand CreateFindCommand(string path, bool fuzzy)
        {
            var finder = _services.FromInfoArea("I9")
                .LimitTo(MaxRows)
                .Where(PathToFilter(path, fuzzy))
                .OrderBy(32, 30);

            // When RememberForRep is on, finds are restricted to the current rep through field 34.
            // Save writes the same field on every record so that its own records are found again.
            if (RememberForRep())
            {
                var user = _services.Get<update.Crm.Contracts.ICrmBaseSession>().User;

                if (user != null)
                {
                    finder.Filter = Filter.And(finder.Filter, Filter.Equals(34, user.RepId));
                }
            }

            var prospect = GetProspect();

            if (prospect != null)
            {
                // Settings are scoped to the user's prospect. New records are linked to it in Save
                // so that this link finds them.
                finder = finder.LinkedTo(prospect.AsLink());
            }

            return finder;
        }

        private bool RememberForRep()
        {
            // A missing setting means false. A present value must parse as a bool, otherwise
            // bool.Parse throws FormatException.
            var isSetting = _services.Get<update.Configuration.Contracts.IConfigurationSession>().Configuration.GetWebConfigValue("Search.RememberForRep", null);
            if (null == isSetting)
            {
                return false;
            }
            else
            {
                return bool.Parse(isSetting);
            }
        }

        private void ValidatePath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("Argument path must not be empty!", "path");
            }

            // _pathFieldLength comes from the schema in the constructor, so a longer path could
            // not be stored in field 32.
            if (path.Length > _pathFieldLength)
            {
                throw new ArgumentOutOfRangeException("path", string.Format(CultureInfo.CurrentCulture, "Argument path must not be longer than {0} characters.", _pathFieldLength));
            }
        }

        private static IFilterNode PathToFilter(string path, bool fuzzy)
        {
            var filter = default(IFilterNode);

            if (fuzzy)
            {
                if (string.IsNullOrEmpty(path))
                {
                    // Returns before the version condition is added, so an empty fuzzy path adds
                    // no Where condition at all.
                    return null; // Select all
                }

                if (path.IndexOf('*') >= 0 || path.IndexOf('?') >= 0)
                {
                    // A path that already contains '*' or '?' is passed through as a single
                    // pattern.
                    filter = Filter.Equals(32, path);
                }
                else
                {
                    filter = Filter.Or(Filter.Equals(32, path), Filter.Equals(32, path + "/*"));
                }
            }
            else
            {
                filter = Filter.Equals(32, path);
            }

            // Only choose entries with a serialization version
            filter = Filter.And(filter, Filter.Greater(29, Filter.Value(0)));
            return filter;
        }

        private static string GetPath(update.Crm.Contracts.BusinessObjects.IBusinessObject interestConfig)
        {
            return interestConfig.Get(32);
        }

        private static void SetPath(update.Crm.Contracts.BusinessObjects.IBusinessObject interestConfig, string path)
        {
            var fieldSchema = interestConfig.InfoArea.Schema[32];
            // Checks the length again against the schema of this record's info area before the
            // path is set.
            if (path.Length > fieldSchema.Length)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to create additional internet interest (I9) data! The length of path '{0}' exceeds the maximum length of {1} characters.", path, fieldSchema.Length));
            }

            interestConfig.Set(32, path);
        }

        /// <summary>
        /// Deserializes values from data with equal paths.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> Deserialize(IEnumerable<update.Crm.Contracts.BusinessObjects.IBusinessObject> interestConfigs)
        {
            var value = new System.Text.StringBuilder();
            string lastKey = null;

            foreach (var interestConfig in interestConfigs)
            {
                // Get the value of the field: this becomes the new key
                string key = GetPath(interestConfig);

                // Compare both and manage a value builder
                // * If keys match, a single value for the key
                // * If keys do not match, the value was read completly
                if (lastKey == null)
                {
                    lastKey = key;
                }
                else if (string.CompareOrdinal(key, lastKey) != 0)
                {
                    yield return new KeyValuePair<string, string>(lastKey, value.ToString());
                    value.Length = 0;
                    lastKey = key;
                }

                // Add the value of the field
                var version = interestConfig.GetInt32(29, 0);

                // Only entries with at least serialization version 1 carry content.
                if (version >= SerializationVersion)
                {
                    var content = interestConfig.Get(33);

                    // Empty text marks a cleared chunk or an empty value. It adds nothing to the
                    // value and skips the bracket checks.
                    if (content.Length > 0)
                    {
                        // Validate data
                        if (content[0] != '[')
                        {
                            throw new InvalidOperationException("The serialized data in I9 is invalid. Serialization version is 1 but the field is not starting with a leading '[' character!");
                        }
                        if (content[content.Length - 1] != ']')
                        {
                            throw new InvalidOperationException("The serialized data in I9 is invalid. Serialization version is 1 but the field is not terminated by a trailing ']' character!");
                        }

                        // Drops the leading '[' and trailing ']' and appends only the chunk text.
                        // Example: "[abc]" contributes "abc".
                        value.Append(content, 1, content.Length - 2);
                    }
                }
            }

            // Read last value if any
            if (lastKey != null)
            {
                // Emits the last group, since the loop only yields when the path changes.
                yield return new KeyValuePair<string, string>(lastKey, value.ToString());
                value.Length = 0;
            }
        }

        private static void SetText(update.Crm.Contracts.BusinessObjects.IBusinessObject interestConfig, StringChunkReader reader)
        {
            var text = reader.Read();
            if (string.IsNullOrEmpty(text))
            {
                // NULL equals empty string in the database
                interestConfig.Set(33, string.Empty);
            }
            else
            {
                // Encapsulte the data with '[' and ']'
                interestConfig.Set(33, "[" + text + "]");
            }
        }

        private static void ClearText(update.Crm.Contracts.BusinessObjects.IBusinessObject interestConfig)
        {
            // NULL equals empty string in the database
            interestConfig.Set(33, string.Empty);
        }

        /// <summary>
        /// Reads chunks from a string.
        /// </summary>
        private class StringChunkReader
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="text">Text Input (may be NULL).</param>
            /// <param name="chunkLen">Input chunk length.</param>
            public StringChunkReader(string text, int chunkLen)
            {
                _text = text;
                _len = chunkLen;
            }

            /// <summary>
            /// Determines whether the end of the sequence is reached.
            /// </summary>
            [SuppressMessage("update.FxCop.NamingRules", "NC1002:MemberPropertyNaming")]
            public bool EOF
            {
                get
                {
                    if (_text == null)
                    {
                        return true;
                    }
                    return _pos >= _text.Length;
                }
            }

            /// <summary>
            /// Reads a text chunk.
            /// </summary>
            /// <returns>Text chunk.</returns>
            public string Read()
            {
                if (_text == null)
                {
                    return null;
                }

                if (_pos >= _text.Length)
                {
                    return string.Empty;
                }

                // Takes at most _len characters per call, and the last chunk takes the rest.
                // Example: 25 characters with _len 10 give chunks of 10, 10 and 5, and _pos ends
                // at 25, which makes EOF true.
                var result = _pos + _len >= _text.Length ? _text.Substring(_pos) : _text.Substring(_pos, _len);
                _pos += result.Length;

                return result;
            }

            private readonly int _len;
            private readonly string _text;
            private int _pos;
        }
    }
}
