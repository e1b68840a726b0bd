/*
 * Options bag passed when building an expand view for one record. It names the record and its
 * links, chooses which extras to include, and says how rights and deleted records are handled. The
 * constructor sets the defaults that differ from the type defaults. Every other bool starts false,
 * so callers opt in to the breadcrumb trail, triggers, calculations, parent links and value
 * extras.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Data;
using update.Configuration.Contracts;
using update.Crm.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.Schema;
using ProcessState = update.Configuration.Contracts.ProcessState;

namespace update.Crm.Contracts.Views {
  public class BuildExpandViewOptions {
    /// <summary>
    /// Uid starts as RecordUid.Invalid, and values, table caption and virtual info area
    /// re-evaluation are on unless a caller switches them off.
    /// </summary>
    public BuildExpandViewOptions() {
      this.Uid=RecordUid.Invalid;
      this.IncludeValues=true;
      this.IncludeTableCaption=true;
      this.ReEvaluateVirtualInfoArea=true;
      this.FieldControlType=update.Configuration.Contracts.FieldControlType.None;
      this.ProcessState=ProcessState.Prepare;
    }

    public string ExpandName { get; set; }

    public RecordUid Uid { get; set; }

    public bool ReadWithoutRights { get; set; }

    public bool ReadDeletedRecords { get; set; }

    /// <summary>
    /// For XmlSerializer the array is written as a Links element holding one Item element per
    /// LinkRecordUid.
    /// </summary>
    [XmlArray("Links")]
    [XmlArrayItem("Item", typeof(LinkRecordUid))]
    public LinkRecordUid[] Links { get; set; }

    public bool IncludeValues { get; set; }

    public bool IncludeBreadCrumbTrail { get; set; }

    public bool IncludeTableCaption { get; set; }

    public bool IncludeConditionalRights { get; set; }

    public bool IncludeTriggers { get; set; }

    public bool IncludeCalculations { get; set; }

    public bool IncludeParentLinks { get; set; }

    public bool IncludeValueExtras { get; set; }

    public bool IgnoreAggregationFunctions { get; set; }

    /// <summary>
    /// Nullable, so an explicit null differs from FieldControlType.None, which is the value the
    /// constructor sets.
    /// </summary>
    public FieldControlType? FieldControlType { get; set; }

    public string FieldGroupName { get; set; }

    public ProcessState ProcessState { get; set; }

    public string LinkRelationName { get; set; }

    public string RelationName { get; set; }

    public DefaultsFromRecord DefaultsFromRecord { get; set; }

    public FieldAndValue[] Defaults { get; set; }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="ReEvaluate")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="Re")]
    public bool ReEvaluateVirtualInfoArea { get; set; }

    public ExpandMode Mode { get; set; }
  } // class BuildExpandViewOptions
}
