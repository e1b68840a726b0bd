/*
 * Wraps a K2 record as a typed business object, through the same K2 info area as
 * KpiCalculationResult. The constructors get that info area service and pass it to
 * BusinessObjectBase with an optional defaults name, record id or existing object. Properties map
 * one-to-one to numbered fields through typed getters and Set. Fields 0, 1, 7, 8 and 4010 to 4016
 * carry the same numbers and types as in KpiCalculationResult.
 */
namespace update.Crm.BusinessObjects
{
    using System.Diagnostics.CodeAnalysis;
    using Contracts;
    using Contracts.BusinessObjects;
    using Contracts.InfoAreaServices;
    using Extensions;
    using update.Lib.Contracts.Services;

    [ExcludeFromCodeCoverage]
    [BusinessObject("K2")]
    public partial class KpiDefinitionCondition : BusinessObjectBase
    {
        public KpiDefinitionCondition()
            : base(BusinessObjectTools.GetInfoAreaService("K2"))
        {
        }

        public KpiDefinitionCondition(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "K2"))
        {
        }

        public KpiDefinitionCondition(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "K2"), recordId)
        {
        }

        public KpiDefinitionCondition(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public KpiDefinitionCondition(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public KpiDefinitionCondition(IBusinessObject bo)
            : base(bo)
        {
        }

        /// <summary>
        /// Creates an empty instance bound to the same info area; the current record id and field
        /// values are not carried over.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new KpiDefinitionCondition(InfoArea);
        }
    }

    public partial class KpiDefinitionCondition
    {
        public short KpiDefinitionStatNo
        {
            get { return this.GetInt16(7); }
            set { this.Set(7, value); }
        }

        public long KpiDefinitionSeqNo
        {
            get { return this.GetInt64(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        /// Field 2 is read as a string here, but KpiCalculationResult reads it as a double on the
        /// same K2 info area, so the wrapping class decides how a record's fields are read.
        /// </summary>
        public string InfoAreaID
        {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }

        public int FieldID
        {
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// Operator stays a raw Int16 code; this class maps it to no operation.
        /// </summary>
        public short Operator
        {
            get { return this.GetInt16(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// Value and Value2 are kept as strings in fields 5 and 6, and no parsing to numbers or
        /// dates happens in this class.
        /// </summary>
        public string Value
        {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }

        public string Value2
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        public short StatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public int SeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
