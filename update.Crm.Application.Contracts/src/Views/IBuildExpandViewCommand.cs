using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Builds an expand view. If a record uid and an expand definition is given the record will be retrieved from the server and the expand view is build. In addition this command might create a new record if creation of new records is allowed <see cref="BuildExpandViewOptions.IsNewAllowed"/> (in this case <see cref="BuildExpandViewOptions.RecordUid"/> is not required to be set).
    /// <para/>
    /// In contrast to <see cref="IBuildSearchViewCommand"/> this command is not intended to continue a previous started search. The typical use of this command is to expand a record in an existing list (<see cref="IBuildListViewCommand"/>), search view or other places and returns a view model so that a screen can render the UI for editing the record. The unchanged fields of the record are returned from the server based on user interaction. e.g. A search view is expanded for editing the record, the unchanged fields of the record needs fetching in order to process the rules.  
    /// </summary>
    public interface IBuildExpandViewCommand : ICommand
    {
        /// <summary>
        /// Options for the build. RecordUid may stay unset only when IsNewAllowed lets the command
        /// create a new record.
        /// </summary>
        BuildExpandViewOptions Options { get; set; }
    
        /// <summary>
        /// Defaults the new record with the given default values. See <seealso cref="IRecordBusinessObject.Defaults"/>. 
        /// </summary>
        IBusinessObject Defaults { get; set; }

        /// <summary>
        /// This property returns the built view model <em>or</em> the current record data (in case of where or inherited rules). The returned instance always depends on the set <see cref="ViewOutputType"/>.
        /// </summary>
        ExpandView Results {get;}

        /// <summary>
        /// The result must be used; Results also returns it afterwards. Whether it is the view
        /// model or the current record data depends on the ViewOutputType.
        /// </summary>
        [MustUseReturnValue]
        ExpandView Execute();
    }
}
