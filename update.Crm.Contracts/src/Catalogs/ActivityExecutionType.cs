namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Defines the catalog type.
  /// Specifies how an activity is to be handled (single, multiple or automatic).
  /// </summary>
  [FixedCatalog(FixedCatalog.ActivityExecutionType)]
  public enum ActivityExecutionType
  {
    /// <summary>Type is undefined (should not be sent).</summary>
    Empty = 0,

    /// <summary>Multiple selection (successive execution of the activity, same procedure as for 6, but always run).</summary>
    SingleSelectionRunAlways = 1,

    /// <summary>Single dialog (execution of a single activity).</summary>
    Single = 2,

    /// <summary>Single response dialog (execution of a single activity solely with feedback of results, data does not have to be changed).</summary>
    SingleResponse = 3,

    /// <summary>Multiple selection (successive execution of the activity, same procedure as for 6, but always run).</summary>
    MultipleSelectionRunAlways = 4,

    /// <summary>Multiple selection (successive execution of the activity, first time - automatic execution - execute the activity, second time – filter again).</summary>
    MultipleSelectionRunFirstTime = 5,

    /// <summary>Multiple selection (successive execution of the activity).</summary>
    Multiple = 6,

    /// <summary>Multiple response dialog (successive execution of the activity solely with feedback of results, data does not have to be changed).</summary>
    MultipleResponse = 7,

    /// <summary>Packet script (the selection method is set in the activity or script; executes the script to process a group).</summary>
    Packet = 8,

    /// <summary>Multiple selection (same as 6, but run with a SelectStmt).</summary>
    MultipleExtended = 9,
    RepeatEveryMinutes = 10,
    RepeatEveryHours = 11,
    RepeatEveryDays = 12,
    RepeatEveryWorkdays = 13,
    RepeatEveryMonths = 14,
    RepeatEveryYears = 15,
  }
}
