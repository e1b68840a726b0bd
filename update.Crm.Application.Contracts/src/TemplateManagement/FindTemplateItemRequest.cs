namespace update.Crm.Contracts.TemplateManagement
{
    using System;

    /// <summary>
    /// Request object to find one ore more template items.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FindFieldHelpTemplateItemRequest))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FindFieldHelpTemplateItemRequest))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class FindTemplateItemRequest : IEquatable<FindTemplateItemRequest>, ICloneable
    {
    
        private string _templateItemURI;
    
        private BodyRichness _bodyRichness;

        private int _page;
    
        private int _pageSize;
    
        private bool _isCoreStation;
    
        private ChangedItemsFilterRequest _changedItemsFilterRequest;

        private bool _omitReferenceString;

        private FieldFilterRequest _fieldFilterRequest;

        private bool _findChildItems;

        public FindTemplateItemRequest()
        {
        }

        public FindTemplateItemRequest(string templateItemURI, BodyRichness bodyRichness, int page, int pageSize, bool isCoreStation, ChangedItemsFilterRequest changedItemsFilterRequest, bool omitReferenceString, FieldFilterRequest fieldFilterRequest, bool findChildItems)
        {
            this._templateItemURI = templateItemURI;
            this._bodyRichness = bodyRichness;
            this._page = page;
            this._pageSize = pageSize;
            this._isCoreStation = isCoreStation;
            this._changedItemsFilterRequest = changedItemsFilterRequest;
            this._omitReferenceString = omitReferenceString;
            this._fieldFilterRequest = fieldFilterRequest;
            this._findChildItems = findChildItems;
        }
    
        public FindTemplateItemRequest(FindTemplateItemRequest toClone)
        {
            this._templateItemURI = update.Lib.Contracts.ObjectTools.Clone(toClone._templateItemURI);
            this._bodyRichness = update.Lib.Contracts.ObjectTools.Clone(toClone._bodyRichness);
            this._page = update.Lib.Contracts.ObjectTools.Clone(toClone._page);
            this._pageSize = update.Lib.Contracts.ObjectTools.Clone(toClone._pageSize);
            this._isCoreStation = update.Lib.Contracts.ObjectTools.Clone(toClone._isCoreStation);
            this._changedItemsFilterRequest = update.Lib.Contracts.ObjectTools.Clone(toClone._changedItemsFilterRequest);
            this._omitReferenceString = update.Lib.Contracts.ObjectTools.Clone(toClone._omitReferenceString);
            this._fieldFilterRequest = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldFilterRequest);
            this._findChildItems = update.Lib.Contracts.ObjectTools.Clone(toClone._findChildItems);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateItemURI
        {
            get
            {
                return this._templateItemURI;
            }
            set
            {
                this._templateItemURI = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BodyRichness BodyRichness
        {
            get
            {
                return this._bodyRichness;
            }
            set
            {
                this._bodyRichness = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Page
        {
            get
            {
                return this._page;
            }
            set
            {
                this._page = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageSize
        {
            get
            {
                return this._pageSize;
            }
            set
            {
                this._pageSize = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCoreStation
        {
            get
            {
                return this._isCoreStation;
            }
            set
            {
                this._isCoreStation = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ChangedItemsFilterRequest ChangedItemsFilterRequest
        {
            get
            {
                return this._changedItemsFilterRequest;
            }
            set
            {
                this._changedItemsFilterRequest = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OmitReferenceString
        {
            get
            {
                return this._omitReferenceString;
            }
            set
            {
                this._omitReferenceString = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldFilterRequest FieldFilterRequest
        {
            get
            {
                return this._fieldFilterRequest;
            }
            set
            {
                this._fieldFilterRequest = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FindChildItems
        {
            get
            {
                return this._findChildItems;
            }
            set
            {
                this._findChildItems = value;
            }
        }
    

        public bool Equals(FindTemplateItemRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(FindTemplateItemRequest other)
        {
            return update.Lib.Contracts.ObjectTools.Equals(this._templateItemURI, other._templateItemURI) && update.Lib.Contracts.ObjectTools.Equals(this._bodyRichness, other._bodyRichness) && update.Lib.Contracts.ObjectTools.Equals(this._page, other._page) && update.Lib.Contracts.ObjectTools.Equals(this._pageSize, other._pageSize) && update.Lib.Contracts.ObjectTools.Equals(this._isCoreStation, other._isCoreStation) && update.Lib.Contracts.ObjectTools.Equals(this._changedItemsFilterRequest, other._changedItemsFilterRequest) && update.Lib.Contracts.ObjectTools.Equals(this._omitReferenceString, other._omitReferenceString) && update.Lib.Contracts.ObjectTools.Equals(this._fieldFilterRequest, other._fieldFilterRequest) && update.Lib.Contracts.ObjectTools.Equals(this._findChildItems, other._findChildItems);
        }

        public override bool Equals(object obj)
        {
            var h = obj as FindTemplateItemRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return update.Lib.Contracts.ObjectTools.GetHashCode(this._templateItemURI) + update.Lib.Contracts.ObjectTools.GetHashCode(this._bodyRichness) + update.Lib.Contracts.ObjectTools.GetHashCode(this._page) + update.Lib.Contracts.ObjectTools.GetHashCode(this._pageSize) + update.Lib.Contracts.ObjectTools.GetHashCode(this._isCoreStation) + update.Lib.Contracts.ObjectTools.GetHashCode(this._changedItemsFilterRequest) + update.Lib.Contracts.ObjectTools.GetHashCode(this._omitReferenceString) + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldFilterRequest) + update.Lib.Contracts.ObjectTools.GetHashCode(this._findChildItems);
        }

        public void Apply(FindTemplateItemRequest other)
        {
            this._templateItemURI = other._templateItemURI;
            this._bodyRichness = other._bodyRichness;
            this._page = other._page;
            this._pageSize = other._pageSize;
            this._isCoreStation = other._isCoreStation;
            this._changedItemsFilterRequest = other._changedItemsFilterRequest;
            this._omitReferenceString = other._omitReferenceString;
            this._fieldFilterRequest = other._fieldFilterRequest;
            this._findChildItems = other._findChildItems;
        }

        public void ApplyNonNulls(FindTemplateItemRequest other)
        {
            if (!Object.Equals(other._templateItemURI, null)) this._templateItemURI = other._templateItemURI;
            if (!Object.Equals(other._bodyRichness, null)) this._bodyRichness = other._bodyRichness;
                this._page = other._page;
                this._pageSize = other._pageSize;
                this._isCoreStation = other._isCoreStation;
            if (!Object.Equals(other._changedItemsFilterRequest, null)) this._changedItemsFilterRequest = other._changedItemsFilterRequest;
                this._omitReferenceString = other._omitReferenceString;
            if (!Object.Equals(other._fieldFilterRequest, null)) this._fieldFilterRequest = other._fieldFilterRequest;
                this._findChildItems = other._findChildItems;
        }

        protected virtual Object MakeClone()
        {
            return new FindTemplateItemRequest(this);
        }

        public FindTemplateItemRequest Clone()
        {
            return (FindTemplateItemRequest) MakeClone();
        }

        Object ICloneable.Clone()
        {
            return MakeClone();
        }

    }
}
