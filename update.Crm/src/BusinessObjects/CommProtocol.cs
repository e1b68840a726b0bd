/*
 * Exposes one record of the "C3" info area as a typed object in which every property reads or
 * writes one field by its field number, through the typed helpers and Set overloads of
 * BusinessObjectBase. The constructors either resolve the "C3" info area service, from the default
 * source or from a given service locator, or take one directly. They then start a new record,
 * optionally with a named set of defaults, load an existing record by RecordId, or convert another
 * business object. CreateInstance yields an empty object on the same info area service. Standard
 * attributes use field numbers from 4010 upward, apart from the numbers 0 to 36 used by the plain
 * fields.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Generated class for infoarea 'CommProtocol' (C3).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [BusinessObject("C3")]
    public class CommProtocol : BusinessObjectBase
    {
        /// <summary>
        /// Constructor. Create new data object.
        /// </summary>
        public CommProtocol() : base(BusinessObjectTools.GetInfoAreaService("C3"))
        {
        }

        /// <summary>
        /// Constructor. Create new data object.
        /// </summary>
        /// <param name="services">Service container.</param>
        public CommProtocol(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "C3"))
        {
        }

        /// <summary>
        /// Constructor. Read an existing data object.
        /// </summary>
        /// <param name="services">Service container.</param>
        /// <param name="recordId">Record ID of the business object.</param>
        public CommProtocol(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "C3"), recordId)
        {
        }

        /// <summary>
        /// Starts a new, unsaved record on the given info area service, and the single-argument
        /// services constructor delegates here after resolving "C3". When defaultsName is given it
        /// is passed on to the base class; it defaults to null.
        /// </summary>
        public CommProtocol(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Binds to the existing record named by recordId, and the services-plus-recordId
        /// constructor delegates here after resolving "C3".
        /// </summary>
        public CommProtocol(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Constructor. Converting an Object to this BO.
        /// </summary>
        /// <param name="bo">The other business object.</param>
        public CommProtocol(IBusinessObject bo) : base(bo)
        {
        }

        /// <summary>
        /// Gives a fresh, empty CommProtocol on the same InfoArea through the constructor above
        /// with a null defaults name; no field values of this object are carried over.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new CommProtocol(InfoArea);
        }

        /// <summary>
        /// Each property from here on maps to one field number. The getter picks the typed reader
        /// that matches the property type, such as GetInt16 for short or GetDate for DateTime, and
        /// the setter uses the matching Set overload. Changing a property's type therefore means
        /// changing its reader as well.
        /// </summary>
        public short No
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Date and time of the entry are two separate fields: a DateTime in field 1 read by
        /// GetDate and a TimeSpan in field 2 read by GetTime. Callers who need one moment must read
        /// both.
        /// </summary>
        public DateTime Date
        {
            get { return this.GetDate(1); }
            set { this.Set(1, value); }
        }

        public TimeSpan Time
        {
            get { return this.GetTime(2); }
            set { this.Set(2, value); }
        }

        public short StatNo
        {
            get { return this.GetInt16(3); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// String fields go through the base Get and Set by field number instead of a typed helper,
        /// so field 4 is returned as stored.
        /// </summary>
        public string Station
        {
            get { return Get(4); }
            set { Set(4, value); }
        }

        public bool Send
        {
            get { return this.GetBoolean(5); }
            set { this.Set(5, value); }
        }

        public string CommMode
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        public string CommFormat
        {
            get { return Get(7); }
            set { Set(7, value); }
        }

        public int ID
        {
            get { return this.GetInt32(8); }
            set { this.Set(8, value); }
        }

        public int CatService
        {
            get { return this.GetInt32(9); }
            set { this.Set(9, value); }
        }

        public int DurationMin
        {
            get { return this.GetInt32(10); }
            set { this.Set(10, value); }
        }

        public string Status
        {
            get { return Get(11); }
            set { Set(11, value); }
        }

        public bool Filedeleted
        {
            get { return this.GetBoolean(12); }
            set { this.Set(12, value); }
        }

        public int FailureNo
        {
            get { return this.GetInt32(13); }
            set { this.Set(13, value); }
        }

        public string Failure
        {
            get { return Get(14); }
            set { Set(14, value); }
        }

        /// <summary>
        /// Creation date and time follow the same split as Date and Time, using fields 15 and 16.
        /// </summary>
        public DateTime CreationDate
        {
            get { return this.GetDate(15); }
            set { this.Set(15, value); }
        }

        public TimeSpan CreationTime
        {
            get { return this.GetTime(16); }
            set { this.Set(16, value); }
        }

        public short DestinationStation
        {
            get { return this.GetInt16(17); }
            set { this.Set(17, value); }
        }

        public bool SimFile
        {
            get { return this.GetBoolean(18); }
            set { this.Set(18, value); }
        }

        public string FileName
        {
            get { return Get(19); }
            set { Set(19, value); }
        }

        public string SimFile2
        {
            get { return Get(20); }
            set { Set(20, value); }
        }

        public string ProtocolType
        {
            get { return Get(21); }
            set { Set(21, value); }
        }

        public bool Destinationreceived
        {
            get { return this.GetBoolean(22); }
            set { this.Set(22, value); }
        }

        public bool Destinationinput
        {
            get { return this.GetBoolean(23); }
            set { this.Set(23, value); }
        }

        public int Destinationerror
        {
            get { return this.GetInt32(24); }
            set { this.Set(24, value); }
        }

        public short Retryno
        {
            get { return this.GetInt16(25); }
            set { this.Set(25, value); }
        }

        /// <summary>
        /// Retrydate has only a date field, 26, and unlike Date, CreationDate and BaseDate no time
        /// field is paired with it here.
        /// </summary>
        public DateTime Retrydate
        {
            get { return this.GetDate(26); }
            set { this.Set(26, value); }
        }

        /// <summary>
        /// The base moment is again split, with the date in field 27 and the time in field 28.
        /// </summary>
        public DateTime BaseDate
        {
            get { return this.GetDate(27); }
            set { this.Set(27, value); }
        }

        public TimeSpan BaseTime
        {
            get { return this.GetTime(28); }
            set { this.Set(28, value); }
        }

        public long FileSize
        {
            get { return this.GetInt32(29); }
            set { this.Set(29, (double)value); }
        }

        public long BytesRead
        {
            get { return this.GetInt32(30); }
            set { this.Set(30, (double)value); }
        }

        /// <summary>Standard Attribute cNEW: Date this Dataset created</summary>
        public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }

        /// <summary>Standard Attribute cUPD: Date this Dataset last changed</summary>
        public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }

        /// <summary>
        /// Sums is declared after the standard attributes New and Upd but still uses field 33.
        /// Declaration order in the class has no effect on the mapping; only the number passed to
        /// Get and Set decides it.
        /// </summary>
        public bool Sums
        {
            get { return this.GetBoolean(33); }
            set { this.Set(33, value); }
        }

        public string Result
        {
            get { return Get(34); }
            set { Set(34, value); }
        }

        public short Quantity
        {
            get { return this.GetInt16(35); }
            set { this.Set(35, value); }
        }

        /// <summary>
        /// DataModel uses field 36, the highest plain field number in this class; the standard
        /// attributes declared after it use numbers 4012 to 4016.
        /// </summary>
        public int DataModel
        {
            get { return this.GetInt32(36); }
            set { this.Set(36, value); }

        }

        /// <summary>Standard Attribute cDELCD: Flag - is Dataset/Entity deleted?</summary>
        public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }

        /// <summary>Standard Attribute cASTNR: Version - how often this Dataset/Entity was changed</summary>
        public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }

        /// <summary>Standard Attribute CMCD: Flag, is dataset protectec from deletion</summary>
        public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }

        /// <summary>Standard Attribute NEWTIME: Time this Dataset created</summary>
        public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }

        /// <summary>Standard Attribute UPDTIME: Time this Dataset last changed</summary>
        public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
    }
}
