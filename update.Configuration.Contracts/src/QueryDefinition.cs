using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Configuration.Contracts {
  [KnownType(typeof(Filter))]
  [ServiceKnownType(typeof(Filter))]
  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class QueryDefinition : UnitBase, IEquatable<QueryDefinition> {
    public static int QueryMigrationVersion = 1;

    public QueryDefinition() {
      MigrationVersion = QueryMigrationVersion;
    }

    public QueryDefinition(QueryDefinition toClone) : base(toClone) {
      RootNode = ObjectTools.Clone<QueryNode>(toClone.RootNode);
      OutputFields = ObjectTools.Clone<QueryOutputField>(toClone.OutputFields, new CloneMethod<QueryOutputField>(ObjectTools.Clone<QueryOutputField>));
      SortFields = ObjectTools.Clone<QuerySortField>(toClone.SortFields, new CloneMethod<QuerySortField>(ObjectTools.Clone<QuerySortField>));
      Name = ObjectTools.Clone(toClone.Name);
      Options = ObjectTools.Clone<QueryDefinitionOptions>(toClone.Options);
      CreationTime = ObjectTools.Clone(toClone.CreationTime);
      LastWriteTime = ObjectTools.Clone(toClone.LastWriteTime);
      UserName = ObjectTools.Clone(toClone.UserName);
      Label = ObjectTools.Clone<TextEntry>(toClone.Label);
      Description = ObjectTools.Clone(toClone.Description);
      MigrationVersion = toClone.MigrationVersion;
    }

    [DataMember]
    public QueryNode RootNode {
      get; set;
    }

    [DataMember]
    public QueryOutputField[] OutputFields {
      get; set;
    }

    [DataMember]
    public QuerySortField[] SortFields {
      get; set;
    }

    [DataMember]
    public string Name {
      get; set;
    }

    [DataMember]
    public QueryDefinitionOptions Options {
      get; set;
    }

    [DataMember]
    public DateTime CreationTime {
      get; set;
    }

    [DataMember]
    public DateTime LastWriteTime {
      get; set;
    }

    [DataMember]
    public string UserName {
      get; set;
    }

    [DataMember]
    public TextEntry Label {
      get; set;
    }

    [DataMember]
    public string Description {
      get; set;
    }

    [DataMember]
    public int MigrationVersion {
      get; set;
    }

    public bool Equals(QueryDefinition other) {
      return Equals((object)other);
    }

    protected bool IsEquals(QueryDefinition other) {
      return base.IsEquals(other)
        && ObjectTools.Equals<QueryNode>(RootNode, other.RootNode)
        && ObjectTools.Equals<QueryOutputField>(OutputFields, other.OutputFields, new EqualsPredicate<QueryOutputField>(ObjectTools.Equals<QueryOutputField>))
        && ObjectTools.Equals<QuerySortField>(SortFields, other.SortFields, new EqualsPredicate<QuerySortField>(ObjectTools.Equals<QuerySortField>))
        && ObjectTools.Equals<string>(Name, other.Name)
        && ObjectTools.Equals<QueryDefinitionOptions>(Options, other.Options)
        && ObjectTools.Equals<DateTime>(CreationTime, other.CreationTime)
        && ObjectTools.Equals<DateTime>(LastWriteTime, other.LastWriteTime)
        && ObjectTools.Equals<string>(UserName, other.UserName)
        && ObjectTools.Equals<TextEntry>(Label, other.Label)
        && ObjectTools.Equals<string>(Description, other.Description);
    }

    public override bool Equals(object obj) {
      QueryDefinition c = obj as QueryDefinition;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return base.GetHashCode()
        + ObjectTools.GetHashCode<QueryNode>(RootNode)
        + ObjectTools.GetHashCode<QueryOutputField>(OutputFields, new HashCoder<QueryOutputField>(ObjectTools.GetHashCode<QueryOutputField>))
        + ObjectTools.GetHashCode<QuerySortField>(SortFields, new HashCoder<QuerySortField>(ObjectTools.GetHashCode<QuerySortField>))
        + ObjectTools.GetHashCode<string>(Name)
        + ObjectTools.GetHashCode<QueryDefinitionOptions>(Options)
        + ObjectTools.GetHashCode<DateTime>(CreationTime)
        + ObjectTools.GetHashCode<DateTime>(LastWriteTime)
        + ObjectTools.GetHashCode<string>(UserName)
        + ObjectTools.GetHashCode<TextEntry>(Label)
        + ObjectTools.GetHashCode<string>(Description);
    }

    public void Apply(QueryDefinition other) {
      base.Apply(other);
      RootNode = other.RootNode;
      OutputFields = other.OutputFields;
      SortFields = other.SortFields;
      Name = other.Name;
      Options = other.Options;
      CreationTime = other.CreationTime;
      LastWriteTime = other.LastWriteTime;
      UserName = other.UserName;
      Label = other.Label;
      Description = other.Description;
    }

    public void ApplyNonNulls(QueryDefinition other) {
      base.ApplyNonNulls(other);
      if (!object.Equals(other.RootNode, null))
        RootNode = other.RootNode;
      if (other.OutputFields != null)
        OutputFields = other.OutputFields;
      if (other.SortFields != null)
        SortFields = other.SortFields;
      if (other.Name != null)
        Name = other.Name;
      if (!object.Equals(other.Options, null))
        Options = other.Options;
      CreationTime = other.CreationTime;
      LastWriteTime = other.LastWriteTime;
      if (other.UserName != null)
        UserName = other.UserName;
      if (!object.Equals(other.Label, null))
        Label = other.Label;
      if (other.Description != null)
        Description = other.Description;
    }

    protected override object MakeClone() {
      return new QueryDefinition(this);
    }

    public QueryDefinition Clone() {
      return (QueryDefinition)MakeClone();
    }
  }

  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class QuerySortField : QueryOutputField, IEquatable<QuerySortField> {
    public QuerySortField() {
    }

    public QuerySortField(int fieldId, string fieldName, string alias, int flags, QuerySortOrder sortOrder) : base(fieldId, fieldName, alias, flags) {
      SortOrder = sortOrder;
    }

    public QuerySortField(QuerySortField toClone) : base(toClone) {
      SortOrder = ObjectTools.Clone<QuerySortOrder>(toClone.SortOrder);
    }

    [DataMember]
    public QuerySortOrder SortOrder {
      get; set;
    }

    public bool Equals(QuerySortField other) {
      return Equals((object)other);
    }

    protected bool IsEquals(QuerySortField other) {
      return base.IsEquals(other) && ObjectTools.Equals<QuerySortOrder>(SortOrder, other.SortOrder);
    }

    public override bool Equals(object obj) {
      QuerySortField c = obj as QuerySortField;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return base.GetHashCode() + ObjectTools.GetHashCode<QuerySortOrder>(SortOrder);
    }

    public void Apply(QuerySortField other) {
      base.Apply(other);
      SortOrder = other.SortOrder;
    }

    public void ApplyNonNulls(QuerySortField other) {
      base.ApplyNonNulls(other);
      if (!object.Equals(other.SortOrder, null))
        SortOrder = other.SortOrder;
    }

    protected override object MakeClone() {
      return new QuerySortField(this);
    }

    public QuerySortField Clone() {
      return (QuerySortField)MakeClone();
    }
  }

  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class Filter : QueryDefinition, IEquatable<Filter> {
    public Filter() {
    }

    public Filter(Filter toClone) : base(toClone) {
      InfoAreaId = ObjectTools.Clone(toClone.InfoAreaId);
    }

    [DataMember]
    public string InfoAreaId {
      get; set;
    }

    public bool Equals(Filter other) {
      return Equals((object)other);
    }

    protected bool IsEquals(Filter other) {
      return base.IsEquals(other) && ObjectTools.Equals<string>(InfoAreaId, other.InfoAreaId);
    }

    public override bool Equals(object obj) {
      Filter c = obj as Filter;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return base.GetHashCode() + ObjectTools.GetHashCode<string>(InfoAreaId);
    }

    public void Apply(Filter other) {
      base.Apply(other);
      InfoAreaId = other.InfoAreaId;
    }

    public void ApplyNonNulls(Filter other) {
      base.ApplyNonNulls(other);
      if (other.InfoAreaId != null)
        InfoAreaId = other.InfoAreaId;
    }

    protected override object MakeClone() {
      return new Filter(this);
    }

    public new Filter Clone() {
      return (Filter)MakeClone();
    }
  }
}
