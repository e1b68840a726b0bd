using update.Configuration.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Creates a timeline view with timeline items. This will be mostly used together with  <see cref="ExpandView"/>
    /// </summary>
    public interface IBuildTimelineViewCommand : ICommand
    {
        /// <summary>
        /// Options for the timeline build. Uid names the record, and Timeline supplies the
        /// configuration used.
        /// </summary>
        BuildTimelineViewOptions Options { get; set; }

        TimelineView Results { get; }

        RecordUid Uid { get; set; }

        Timeline Timeline { get; set; }

        /// <summary>
        /// The result must be used; Results also holds it afterwards.
        /// </summary>
        [MustUseReturnValue]
        TimelineView Execute();
    }
}
