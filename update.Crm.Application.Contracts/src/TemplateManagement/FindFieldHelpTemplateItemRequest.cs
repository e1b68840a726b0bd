namespace update.Crm.Contracts.TemplateManagement
{
    using System;

    /// <summary>
    /// Request object to find one ore more template items extended with the requested help content.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class FindFieldHelpTemplateItemRequest : FindTemplateItemRequest, IEquatable<FindFieldHelpTemplateItemRequest>
    {
    
        private long[] _loadedFieldHelpRecordIds;
    
        private long[] _loadedTextTableRecordIds;
    
        public FindFieldHelpTemplateItemRequest() : base()
        {
        }
    
        public FindFieldHelpTemplateItemRequest(string templateItemURI, BodyRichness bodyRichness, int page, int pageSize, bool isCoreStation, ChangedItemsFilterRequest changedItemsFilterRequest, bool omitReferenceString, FieldFilterRequest fieldFilterRequest, bool findChildItems, long[] loadedFieldHelpRecordIds, long[] loadedTextTableRecordIds) : 
                base(templateItemURI, bodyRichness, page, pageSize, isCoreStation, changedItemsFilterRequest, omitReferenceString, fieldFilterRequest, findChildItems)
        {
            this._loadedFieldHelpRecordIds = loadedFieldHelpRecordIds;
            this._loadedTextTableRecordIds = loadedTextTableRecordIds;
        }
    
        public FindFieldHelpTemplateItemRequest(FindFieldHelpTemplateItemRequest toClone) : base(toClone)
        {
            this._loadedFieldHelpRecordIds = update.Lib.Contracts.ObjectTools.Clone(toClone._loadedFieldHelpRecordIds, update.Lib.Contracts.ObjectTools.Clone);
            this._loadedTextTableRecordIds = update.Lib.Contracts.ObjectTools.Clone(toClone._loadedTextTableRecordIds, update.Lib.Contracts.ObjectTools.Clone);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long[] LoadedFieldHelpRecordIds
        {
            get
            {
                return this._loadedFieldHelpRecordIds;
            }
            set
            {
                this._loadedFieldHelpRecordIds = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long[] LoadedTextTableRecordIds
        {
            get
            {
                return this._loadedTextTableRecordIds;
            }
            set
            {
                this._loadedTextTableRecordIds = value;
            }
        }
    

        public bool Equals(FindFieldHelpTemplateItemRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(FindFieldHelpTemplateItemRequest other)
        {
            return base.IsEquals(other) && update.Lib.Contracts.ObjectTools.Equals(this._loadedFieldHelpRecordIds, other._loadedFieldHelpRecordIds, update.Lib.Contracts.ObjectTools.Equals) && update.Lib.Contracts.ObjectTools.Equals(this._loadedTextTableRecordIds, other._loadedTextTableRecordIds, update.Lib.Contracts.ObjectTools.Equals);
        }

        public override bool Equals(object obj)
        {
            var h = obj as FindFieldHelpTemplateItemRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + update.Lib.Contracts.ObjectTools.GetHashCode(this._loadedFieldHelpRecordIds, update.Lib.Contracts.ObjectTools.GetHashCode) + update.Lib.Contracts.ObjectTools.GetHashCode(this._loadedTextTableRecordIds, update.Lib.Contracts.ObjectTools.GetHashCode);
        }

        public void Apply(FindFieldHelpTemplateItemRequest other)
        {
            base.Apply(other);
            this._loadedFieldHelpRecordIds = other._loadedFieldHelpRecordIds;
            this._loadedTextTableRecordIds = other._loadedTextTableRecordIds;
        }

        public void ApplyNonNulls(FindFieldHelpTemplateItemRequest other)
        {
            base.ApplyNonNulls(other);
            this._loadedFieldHelpRecordIds = other._loadedFieldHelpRecordIds ?? this._loadedFieldHelpRecordIds;
            this._loadedTextTableRecordIds = other._loadedTextTableRecordIds ?? this._loadedTextTableRecordIds;
        }

        protected override Object MakeClone()
        {
            return new FindFieldHelpTemplateItemRequest(this);
        }

        public new FindFieldHelpTemplateItemRequest Clone()
        {
            return (FindFieldHelpTemplateItemRequest) MakeClone();
        }
    }
}
