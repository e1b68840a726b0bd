using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.TemplateManagement
{
    /// <summary>
    /// Defines the update richness of the template items in the template file.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/crm/services")]
    public enum BodyRichness {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoBody,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnlyLinks,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Browse,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Full,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Export,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullandLabels,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/crm/services")]
    public enum ChangedTemplateItemsState {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Update,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NewUpdate,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/crm/services")]
    public enum ReplaceTemplateReferenceResult {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Replaced,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotFound,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/crm/services")]
    public enum TemplateItemSaveStatus {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Update,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateCopy,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/crm/services")]
    public enum TemplateItemStatus {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ignore,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartialSuccess,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failure,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Restart,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Converted,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParentMissing,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateDenied,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/crm/services")]
    public enum TemplateItemType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Template,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Process,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        File,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Directory,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfoArea,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Format,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Record,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Document,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Field,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Catalog,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Languages,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DesignerPackage,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Configurations,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConfigurationUnit,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConfigurationUnitType,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Group,
    }
}
