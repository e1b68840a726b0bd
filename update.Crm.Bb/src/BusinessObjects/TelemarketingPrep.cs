/** 
 * 
 * Generated Telemarketing Preparation.
 * 
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts.Services;

namespace update.Crm.Bb.BusinessObjects
{
    /// <summary>
    ///  Generated Business Object for Telemarketing Preparation.
    ///   
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObject("TP", Vertical = update.Lib.Contracts.VerticalType.Bb)]
    public class TelemarketingPrep : BusinessObjectBase
    {   
        /// <summary>
        /// Initializes a new instance of the TelemarketingPrep class.
        /// </summary>
        public TelemarketingPrep() : base(BusinessObjectTools.GetInfoAreaService("TP")) {}

        /// <summary>
        /// Initializes a new instance of the TelemarketingPrep class.
        /// </summary>
        public TelemarketingPrep(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "TP"), null) {}

        /// <summary>
        /// Initializes a new instance of the TelemarketingPrep class.
        /// </summary>
        /// <param name="recordId">id of the TelemarketingPrep record to load.</param>
        public TelemarketingPrep(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "TP"), recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the TelemarketingPrep class.
        /// </summary>
        public TelemarketingPrep(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        /// <summary>
        /// Initializes a new instance of the TelemarketingPrep class.
        /// </summary>
        /// <param name="recordId">id of the TelemarketingPrep record to load.</param>
        public TelemarketingPrep(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the TelemarketingPrep class.
        /// </summary>
        /// <param name="bo">IBusinessObject to load values from.</param>
        public TelemarketingPrep(IBusinessObject bo) : base(bo) {}

        /// <summary>
        /// Create a new instance of TelemarketingPrep
        /// </summary>
        /// <returns>IBusinessObject</returns>
        public override IBusinessObject CreateInstance()
        {
            return new TelemarketingPrep(InfoArea);
        }
        /// <summary>
        ///  Tel.Save: Activity 
        ///   
        /// </summary>
        public string Activity
        {
            get { return this.Get(0);}
            set { this.Set(0, value);}
        }
        /// <summary>
        ///  Tel.Save: Level 
        ///   
        /// </summary>
        public short Level
        {
            get { return this.GetInt16(1); }
            set { this.Set(1, value); }
        }
        /// <summary>
        ///  Activity Type 
        ///   
        /// </summary>
        public string ActivType
        {
            get { return this.Get(2);}
            set { this.Set(2, value);}
        }
        /// <summary>
        ///  Average Duration per Call 
        ///   
        /// </summary>
        public double AverageDur
        {
            get { return this.GetDouble(3); }
            set { this.Set(3, value); }
        }
        /// <summary>
        ///  Questionary No. 
        ///   
        /// </summary>
        public string SurvQuest
        {
            get { return this.Get(4);}
            set { this.Set(4, value);}
        }
        /// <summary>
        ///  Survey Date 
        ///   
        /// </summary>
        public System.DateTime SurvDate
        {
            get { return this.GetDate(5); }
            set { this.Set(5, value); }
        }
        /// <summary>
        ///  Activity Begin 
        ///   
        /// </summary>
        public System.DateTime ActBegin
        {
            get { return this.GetDate(6); }
            set { this.Set(6, value); }
        }
        /// <summary>
        ///  Activity End 
        ///   
        /// </summary>
        public System.DateTime ActEnd
        {
            get { return this.GetDate(7); }
            set { this.Set(7, value); }
        }
        /// <summary>
        ///  Reflect Sales Group Representatives 
        ///   
        /// </summary>
        public bool SalesGroupRep
        {
            get { return this.GetBoolean(8); }
            set { this.Set(8, value); }
        }
        /// <summary>
        ///  Weekend start on Saturday 
        ///   
        /// </summary>
        public bool Saturday
        {
            get { return this.GetBoolean(9); }
            set { this.Set(9, value); }
        }
        /// <summary>
        ///  Sunday 
        ///   
        /// </summary>
        public bool Sunday
        {
            get { return this.GetBoolean(10); }
            set { this.Set(10, value); }
        }
        /// <summary>
        ///  Holiday 
        ///   
        /// </summary>
        public bool Holiday
        {
            get { return this.GetBoolean(11); }
            set { this.Set(11, value); }
        }
        /// <summary>
        ///  Selection Parameters 
        ///   
        /// </summary>
        public string Selection
        {
            get { return this.Get(12);}
            set { this.Set(12, value);}
        }
        /// <summary>
        ///  Tel.A.: Contact Status no. 
        ///   
        /// </summary>
        public short ActivityStatNo
        {
            get { return this.GetInt16(13); }
            set { this.Set(13, value); }
        }
        /// <summary>
        ///  Tel.A.: Ascending Sequence No. 
        ///   
        /// </summary>
        public int ActivitySeqNo
        {
            get { return this.GetInt32(14); }
            set { this.Set(14, value); }
        }
    }
}
