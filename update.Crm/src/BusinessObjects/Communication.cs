using System;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Generated class for infoarea 'Communication' (C1).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [BusinessObject("C1")]
    public class Communication : BusinessObjectBase
    {
        /// <summary>
        /// Constructor. Create new data object.
        /// </summary>
        public Communication() : base(BusinessObjectTools.GetInfoAreaService("C1"))
        {
        }

        /// <summary>
        /// Constructor. Create new data object.
        /// </summary>
        /// <param name="services">Service container.</param>
        public Communication(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "C1"))
        {
        }

        /// <summary>
        /// Constructor. Read an existing data object.
        /// </summary>
        /// <param name="services">Service container.</param>
        /// <param name="recordId">Record ID of the business object.</param>
        public Communication(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "C1"), recordId)
        {
        }

        /// <summary>
        /// Create a new record on an already resolved info area service. The service locator
        /// overload resolves "C1" and then delegates here.
        /// </summary>
        public Communication(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Read an existing record through an already resolved info area service.
        /// </summary>
        public Communication(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Constructor. Converting an Object to this BO.
        /// </summary>
        /// <param name="bo">The other business object.</param>
        public Communication(IBusinessObject bo) : base(bo)
        {
        }

        /// <summary>
        /// Returns a fresh, empty Communication on the same info area. No record is read and no
        /// field values are copied from this instance.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new Communication(InfoArea);
        }

        /// <summary>
        /// Each property maps to a fixed field number in info area C1. These numbers must match the
        /// data model, or reads and writes land in another field.
        /// </summary>
        public short Source
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Source and DestinationStat are numeric station numbers of type short. StatName at field
        /// 2 is a separate text field.
        /// </summary>
        public short DestinationStat
        {
            get { return this.GetInt16(1); }
            set { this.Set(1, value); }
        }

        public string StatName
        {
            get { return Get(2); }
            set { Set(2, value); }
        }

        public string CommMode
        {
            get { return Get(3); }
            set { Set(3, value); }
        }

        /// <summary>
        /// Receive and Send are independent flags, so a station can have both, either or neither.
        /// </summary>
        public bool Receive
        {
            get { return this.GetBoolean(4); }
            set { this.Set(4, value); }
        }

        public bool Send
        {
            get { return this.GetBoolean(5); }
            set { this.Set(5, value); }
        }

        public string CommFormat
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        public bool Synchronisation
        {
            get { return this.GetBoolean(7); }
            set { this.Set(7, value); }
        }

        /// <summary>
        /// The data model field name contains a hyphen, which a C# identifier cannot hold. The
        /// attribute keeps the stored name while the property uses a valid name.
        /// </summary>
        [BusinessObjectField("E-mail")]
        public bool Email
        {
            get { return this.GetBoolean(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        /// Both day counts are stored as short, so values must fit the Int16 range.
        /// </summary>
        public short Daystoreception
        {
            get { return this.GetInt16(9); }
            set { this.Set(9, value); }
        }

        public short ReminderCycleinDays
        {
            get { return this.GetInt16(10); }
            set { this.Set(10, value); }
        }

        /// <summary>Standard Attribute cNEW: Date this Dataset created</summary>
        public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }

        /// <summary>Standard Attribute cUPD: Date this Dataset last changed</summary>
        public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }

        /// <summary>Standard Attribute cDELCD: Flag - is Dataset/Entity deleted?</summary>
        public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }

        /// <summary>Standard Attribute cASTNR: Version - how often this Dataset/Entity was changed</summary>
        public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }

        /// <summary>Standard Attribute CMCD: Flag, is dataset protectec from deletion</summary>
        public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }

        /// <summary>
        /// The field numbers jump from 10 to 16, and fields 11 to 15 have no property in this
        /// class. Like Email, the stored name contains a hyphen, so it is given through the
        /// attribute.
        /// </summary>
        [BusinessObjectField("E-mailAdmin")]
        public int EmailAdmin
        {
            get { return this.GetInt32(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// EmailOk and EmailError are independent flags stored in fields 17 and 18.
        /// </summary>
        [BusinessObjectField("E-mailOk")]
        public bool EmailOk
        {
            get { return this.GetBoolean(17); }
            set { this.Set(17, value); }
        }

        [BusinessObjectField("E-mailError")]
        public bool EmailError
        {
            get { return this.GetBoolean(18); }
            set { this.Set(18, value); }
        }

        /// <summary>Standard Attribute NEWTIME: Time this Dataset created</summary>
        public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }

        /// <summary>Standard Attribute UPDTIME: Time this Dataset last changed</summary>
        public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
    }
}
