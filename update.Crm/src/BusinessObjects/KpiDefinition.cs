/*
 * Exposes records of info area "K1" as a typed business object. Each constructor resolves or
 * receives an IInfoAreaService and hands it to BusinessObjectBase, and each property reads or
 * writes one numeric field id through the base class's typed Get/Set helpers. Ids 0 to 20 hold the
 * record's own values, while 4010 to 4016 form a separate range also used by the other business
 * objects here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    [ExcludeFromCodeCoverage]
    [BusinessObject("K1")]
    public class KpiDefinition : BusinessObjectBase
    {
        
        /// <summary>
        /// The parameterless form resolves the service without a locator; the IServiceLocator forms
        /// chain into the IInfoAreaService constructors below, passing null as defaults name or the
        /// given record id.
        /// </summary>
        public KpiDefinition() : base(BusinessObjectTools.GetInfoAreaService("K1")) { }
        public KpiDefinition(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "K1"), null) { }
        public KpiDefinition(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "K1"), recordId) { }
        public KpiDefinition(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
        public KpiDefinition(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public KpiDefinition(IBusinessObject bo) : base(bo) { }

        /// <summary>
        /// Builds a new object on the same InfoArea through the defaults-name constructor, so this
        /// object's record id and field values are not passed to it.
        /// </summary>
        public override IBusinessObject CreateInstance()
         {
             return new KpiDefinition(InfoArea);
         }

        /// <summary>
        /// Getter and setter share one field id, so changing only one side would read a different
        /// field than it writes. Ids do not follow declaration order: StatNo and SeqNo further down
        /// use 0 and 1.
        /// </summary>
        public string Name { get { return this.Get(2);} set{ this.Set(2, value);} }
        public double TargetValue { get { return this.GetDouble(3);} set{ this.Set(3, value);} }
        public string InfoAreaID { get { return this.Get(4);} set{ this.Set(4, value);} }
        public short FieldID { get { return this.GetInt16(5);} set{ this.Set(5, value);} }
        public short CalculationMethod { get { return this.GetInt16(6);} set{ this.Set(6, value);} }
        public int CalculationMethodOperandValue { get { return this.GetInt32(7);} set{ this.Set(7, value);} }
        public short CalculationPeriod { get { return this.GetInt16(8);} set{ this.Set(8, value);} }
        public DateTime CalculationNextRunDate { get { return this.GetDate(9);} set{ this.Set(9, value);} }
        public TimeSpan CalculationNextRunTime { get { return this.GetTime(10);} set{ this.Set(10, value);} }
        public DateTime CalculationStartDate { get { return this.GetDate(11);} set{ this.Set(11, value);} }
        public TimeSpan CalculationStartTime { get { return this.GetTime(12);} set{ this.Set(12, value);} }
        public short CalculationDuration { get { return this.GetInt16(13);} set{ this.Set(13, value);} }
        public short CalculationDurationUnit { get { return this.GetInt16(14);} set{ this.Set(14, value);} }
        public short CalculationRepeatMode { get { return this.GetInt16(15);} set{ this.Set(15, value);} }
        public short CalculationRepeatInterval { get { return this.GetInt16(16);} set{ this.Set(16, value);} }
        public short CalculationRepeatsOn { get { return this.GetInt16(17);} set{ this.Set(17, value);} }
        public DateTime CalculationRepeatStartsOn { get { return this.GetDate(18);} set{ this.Set(18, value);} }
        public DateTime CalculationRepeatEndsOn { get { return this.GetDate(19);} set{ this.Set(19, value);} }
        public short CalculationRepeatEndsAfterCount { get { return this.GetInt16(20);} set{ this.Set(20, value);} }
        public short StatNo { get { return this.GetInt16(0);} set{ this.Set(0, value);} }
        public int SeqNo { get { return this.GetInt32(1);} set{ this.Set(1, value);} }

        public DateTime New { get { return this.GetDate(4010);} set{ this.Set(4010, value);} }
        public DateTime Upd { get { return this.GetDate(4011);} set{ this.Set(4011, value);} }
        public bool DelCd { get { return this.GetBoolean(4013);} set{ this.Set(4013, value);} }
        /// <summary>
        /// Astnr uses 4012 although listed after DelCd at 4013; the id, not the line order, picks
        /// the field.
        /// </summary>
        public short Astnr { get { return this.GetInt16(4012);} set{ this.Set(4012, value);} }
        public bool CmCd { get { return this.GetBoolean(4014);} set{ this.Set(4014, value);} }
        public TimeSpan NewTime { get { return this.GetTime(4015);} set{ this.Set(4015, value);} }
        public TimeSpan UpdTime { get { return this.GetTime(4016);} set{ this.Set(4016, value);} }
    }
}
