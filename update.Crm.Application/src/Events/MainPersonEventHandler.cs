/*
 * Adds a main-person flag to person records through the event hub, and only when the main-person
 * custom field id is non-negative. On PostRead it computes the flag for each record that asks for
 * that field. On PreFind it takes a condition on the flag out of the filter, replaces it with a
 * MainPersonKey filter and a hidden "XP" link, and stores the original query in the event
 * properties. For a true search, PostFind then runs that stored query again for records with an
 * empty key, merges the rows, sorts and pages them in memory if needed, and trims the result to
 * MaxRows.
 */
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Events
{
  /// <summary>
  /// An event handler that (client-side!) attempts to
  /// retrieve a person's 'main person' if configured.
  /// </summary>
  [SuppressMessage("Microsoft.Naming",
    "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
  internal sealed class MainPersonEventHandler
    : System.IDisposable
  {
    /// <summary>
    /// This is the key under which PreFind stores its EventProperty in the event properties;
    /// PostFind uses it to recognize finds that PreFind changed.
    /// </summary>
    private const string EventPropertyName = "/u8/MainPerson";
    /// <summary>
    /// This stays null until Init runs, and Dispose uses that to tell whether anything was
    /// registered.
    /// </summary>
    private IEventHub _events;

    /// <summary>
    /// Disposes this connection.
    /// </summary>
    public void Dispose()
    {
      if (_events == null)
        return; // not initialized...

      // This matches Init, which subscribes only when the custom field id is non-negative.
      if (PersonCustomFieldIds.MainPerson >= 0)
      {
        _events.StopObserving<ReadEventArgs>("/InfoAreas/KP/PostRead", OnPersonPostRead);
        _events.StopObserving<PreFindEventArgs>("/InfoAreas/KP/PreFind", OnPersonPreFind);
        _events.StopObserving<PostFindEventArgs>("/InfoAreas/KP/PostFind", OnPersonPostFind);
      }

      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Initializes this event handler.
    /// </summary>
    /// <param name="services">A service locator instance.</param>
    public void Init(IServiceLocator services)
    {
      _events = services.Get<IEventHub>();
      var databaseService = services.Get<IDatabaseService>();

      // A negative custom field id means no handlers are registered, but _events is still set.
      if (PersonCustomFieldIds.MainPerson < 0)
        return; // we need custom fields; cannot continue

      _events.StartObserving<ReadEventArgs>("/InfoAreas/KP/PostRead", OnPersonPostRead);
      
			_events.StartObserving<PreFindEventArgs>("/InfoAreas/KP/PreFind", OnPersonPreFind);
      _events.StartObserving<PostFindEventArgs>("/InfoAreas/KP/PostFind", OnPersonPostFind);
    }

    /// <summary>
    /// Only the first leaf with a field-id left side and a constant right side is used. A bool
    /// constant is taken as it is; any other constant is converted from its string form with false
    /// as the default.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
      Justification = "False positive!")]
    static void OnPersonPreFind(object sender, PreFindEventArgs e)
    {
      var findCmd = (IFindCommand)sender;
      if (findCmd == null)
        return;

      if (findCmd.Filter == null)
        return;

      bool? isMainPerson = null;
      var mainPersonField = findCmd.InfoArea.Schema[PersonCustomFieldIds.MainPerson];
      var typeConverter = findCmd.InfoArea.Session.TypeConverter;
      foreach (var leafNode in findCmd.Filter.NodesWithFieldId(mainPersonField))
      {
        var lValueFilterValue = leafNode.LValue as FieldIdFilterValue;
        var rValueFilterValue = leafNode.RValue as ConstantFilterValue;

        if (lValueFilterValue == null || rValueFilterValue == null)
          continue;
        if (rValueFilterValue.Value is bool)
          isMainPerson = (bool)rValueFilterValue.Value;
        else
          isMainPerson = typeConverter.ToBoolean(rValueFilterValue.Value.ToString(), false);

        // The condition is removed from the filter. Its meaning is carried instead by the key
        // filter and the XP link added below.
        findCmd.Filter = Crm.Filters.Filter.Remove(leafNode);
        break;
      }

      if (!isMainPerson.HasValue)
        return; // not a main person filter

      // personSystem stays empty when there is no configuration session or the "MainPersonSystem"
      // entry is missing.
      string personSystem = string.Empty;
      var configService = findCmd.InfoArea.Services.TryGet<update.Configuration.Contracts.IConfigurationSession>();
      if (configService != null)
        personSystem = configService.Configuration["MainPersonSystem"] ?? string.Empty;

      // The query is cloned before the link and the paging changes below, so the PostFind rerun
      // starts from the unmodified statement.
      var eventProperty = new EventProperty
      {
        IsMainPerson = isMainPerson.Value,
        Query = (IQueryCommand)findCmd.Query.Clone(),
        SkipRows = findCmd.SkipRows,
        MaxRows = findCmd.MaxRows
      };
      // save state for PostFind callback
      e.Properties[EventPropertyName] = eventProperty;

      // The server-side pass only matches records whose MainPersonKey is not empty.
      findCmd.Filter = Crm.Filters.Filter.And(
        findCmd.Filter,
        // Cannot have empty Key, for regular persons
        Crm.Filters.Filter.NotEquals(PersonFieldIds.MainPersonKey, string.Empty));

      // set node hidden so we can check if it was used when we read
      var leftNode1 = new QueryNode() {
        InfoAreaId = "XP",
        Filter = Crm.Filters.Filter.Equals(4, personSystem),
        Visible = false
      };

      // For true, the record must have a linked XP record whose field 4 equals personSystem; for
      // false, it must have none. In both cases the link node is aliased "$MainPerson".
      var query = findCmd.Query;
      if (isMainPerson.Value)
      {
        query.Statement.Root.With(leftNode1)
          .As("$MainPerson");
      }
      else
      {
        query.Statement.Root.Without(leftNode1)
          .As("$MainPerson");
      }

      // Example: with sorting, SkipRows 10 and MaxRows 20 become SkipRows 0 and MaxRows 30.
      // PostFind then sorts the merged rows and drops the first 10.
      bool mustSkipRowsInMemory = findCmd.SortFields.Count > 0 && isMainPerson.Value;
      if (mustSkipRowsInMemory)
      {
        // we're going to do an in-memory sort, so must read all records from FIND
        // so we get sorting even for client-side records
        query.MaxRows = query.SkipRows + query.MaxRows;
        query.SkipRows = 0;
      }
    }

    private static void OnPersonPostFind(object sender, PostFindEventArgs e)
    {
      var findCmd = (IFindCommand)sender;
      if (findCmd == null)
        return;

      object property;
      // If no state was stored, PreFind did not change this find, so the results are left
      // untouched.
      if (!e.Properties.TryGetValue(EventPropertyName, out property))
      {
        return; // not from us
      }
      
      var results = e.Results;
      var rows = results.Rows;
      var hasCustomSorting = findCmd.SortFields.Count > 0;
      
      var eventProperty = (EventProperty)property;
      if (!eventProperty.IsMainPerson)
        return; // not a main person filter

      // Execute new query
      var query = eventProperty.Query;
      // Without sorting, the rerun fills only the remaining space. Example: the cloned MaxRows is
      // 20 and 5 rows came back, so 15 more rows are read; with SkipRows 10 of which the server
      // skipped 10, the rerun skips 0.
      if (hasCustomSorting)
      {
        query.MaxRows = eventProperty.MaxRows + eventProperty.SkipRows;
        query.SkipRows = 0;
      }
      else
      {
        query.MaxRows -= results.Rows.Count;
        query.SkipRows = eventProperty.SkipRows - results.SkippedRows;
      }

      // When the first pass already filled the page, there is no second query.
      if (query.MaxRows > 0)
      {
        var root = query.Statement.Root;
        // The rerun requires an empty MainPersonKey, which selects exactly the records that
        // PreFind's filter left out.
        root.Filter = Crm.Filters.Filter.And(
          root.Filter,
          Crm.Filters.Filter.Equals(PersonFieldIds.MainPersonKey,
          string.Empty) // require client-side records
        );

        var newResults = query.Execute(findCmd.InfoArea.Services);
        // Cells are copied by matching column alias into arrays the width of the first result.
        // Columns that the rerun lacks stay null.
        var columnCount = results.Columns.Count;
        foreach (var newRow in newResults.Rows)
        {
          var newCells = new IBusinessObject[columnCount];
          foreach (var oldColumn in results.Columns)
          {
            var newColumnIndex = newResults.Columns.ToColumnIndex(oldColumn.Alias);
            if (newColumnIndex < 0)
              continue;
            newCells[oldColumn.ColumnIndex] = newRow[newColumnIndex];
          }

          rows.Add(newCells);
        }
      }

      // The merged rows are sorted by the stored query's sort fields, and then the first SkipRows
      // rows are dropped.
      if (hasCustomSorting)
      {
        var sorter = new Collections.ResultSetSorter();
        foreach (var sortField in query.Statement.SortFields)
          sorter.SortFields.Add(sortField);
        sorter.Sort(results);

        // Skip the rows afterwards instead (reverse decrementing is faster!)
        for (var skip = eventProperty.SkipRows; skip-- > 0 && rows.Count > 0;)
          rows.RemoveAt(0);
      }

      // We may have read 1 too many rows; must truncate results
      var surplus = rows.Count - eventProperty.MaxRows;
      // Example: with 23 rows and MaxRows 20, the last 3 rows are removed.
      if (surplus > 0)
      {
        while (surplus-- > 0)
          rows.RemoveAt(rows.Count - 1); // remove the last row
      }
    }

    private static void OnPersonPostRead(object sender, ReadEventArgs args)
    {
      var readCmd = sender as IReadCommand;
      if (readCmd == null)
        return;

      var person = args.BusinessObject;
      if (person == null)
        return; // no business object!

      // The flag is computed only when the read asked for the custom field, which avoids the extra
      // lookups in IsMainPerson.
      if (PersonCustomFieldIds.MainPerson < 0 ||
        !readCmd.OutputFields.Contains(PersonCustomFieldIds.MainPerson))
      {
        return;
      }

      bool isMainPerson = IsMainPerson(person);
      person.Set(PersonCustomFieldIds.MainPerson, isMainPerson);
    }

    /// <summary>
    /// An empty MainPersonKey means true. Otherwise the result is true only if an XP record is
    /// linked to the person and its field 4 equals the person's MainPersonSystem catalog value.
    /// Missing key fields are read again first; if that read returns null, the result is false.
    /// </summary>
    private static bool IsMainPerson(IBusinessObject person)
    {
      if (person == null)
        throw new System.ArgumentNullException("person");

      if (!person.IsSet(PersonFieldIds.MainPersonKey) ||
        !person.IsSet(PersonFieldIds.MainPersonSystem))
      {
        person = person.InfoArea.Read(person.Uid.RecordId, PersonFieldIds.MainPersonKey,
          PersonFieldIds.MainPersonSystem);

        if (person == null) // no read access
          return false; // new or insufficient access
      }

      var isMainPerson = false;
      if (string.IsNullOrEmpty(person.Get(PersonFieldIds.MainPersonKey)))
        isMainPerson = true;
      else
      {
        var service = person.InfoArea.Services.GetInfoAreaService("XP");
        var personSystemField = person.Get(PersonFieldIds.MainPersonSystem);

        var findCmd = service.CreateCommand<IFindCommand>();
        findCmd.CatalogValueEncoding = person.CatalogValueEncoding;
        var firstFound = findCmd
          .Where(Crm.Filters.Filter.Equals(4, Filter.CatalogValue(personSystemField)))
          .LinkedTo(person.AsLink())
          .ExecuteSingle();

        if (firstFound != null)
          isMainPerson = true; // yep, there is an xp record it's linked to
      }

      return isMainPerson;
    }

		/// <summary>
		/// This holds the state that PreFind passes to PostFind: the flag, the cloned query and the
		/// original paging values.
		/// </summary>
		private class EventProperty
		{
			public bool IsMainPerson { get; set; }
			public IQueryCommand Query { get; set; }
			public int MaxRows { get; set; }
			public int SkipRows { get; set; }
		}
	}
}
