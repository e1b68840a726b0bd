/*
 * Wraps a K2 record as a typed business object. The constructors get the K2 info area service,
 * from a service locator when one is given, and pass it to BusinessObjectBase with an optional
 * defaults name, record id or existing object. The second part of the partial class maps each
 * property to one numbered field, reading it through a typed getter and writing it through Set, so
 * the property's type decides how its field is read.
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
    public partial class KpiCalculationResult : BusinessObjectBase
    {
        /// <summary>
        /// Gets the K2 info area without a service locator; the overloads below that take one chain
        /// to the info-area constructors.
        /// </summary>
        public KpiCalculationResult()
            : base(BusinessObjectTools.GetInfoAreaService("K2"))
        {
        }

        public KpiCalculationResult(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "K2"))
        {
        }

        public KpiCalculationResult(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "K2"), recordId)
        {
        }

        public KpiCalculationResult(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public KpiCalculationResult(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public KpiCalculationResult(IBusinessObject bo)
            : base(bo)
        {
        }

        /// <summary>
        /// Returns an empty instance bound to the same info area, with no defaults name and no
        /// record id, so no field values are carried over.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new KpiCalculationResult(InfoArea);
        }
    }

    public partial class KpiCalculationResult
    {
        /// <summary>
        /// Fields 7 and 8 are read as Int16 and Int64, while StatNo and SeqNo at fields 0 and 1 are
        /// read as Int16 and Int32, so the two sequence numbers differ in type.
        /// </summary>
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

        public double ResultValue
        {
            get { return this.GetDouble(3); }
            set { this.Set(3, value); }
        }

        public double TargetValue
        {
            get { return this.GetDouble(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Attainment and Deviation are fields of their own. Nothing in this class derives them
        /// from ResultValue and TargetValue, so setting those two leaves these unchanged.
        /// </summary>
        public double Attainment
        {
            get { return this.GetDouble(4); }
            set { this.Set(4, value); }
        }

        public double Deviation
        {
            get { return this.GetDouble(5); }
            set { this.Set(5, value); }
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

        /// <summary>
        /// Fields 4010 to 4016 have the same numbers and types in both K2 classes here. Date and
        /// time of day are separate fields, so New at 4010 and NewTime at 4015 are read and set
        /// independently.
        /// </summary>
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
