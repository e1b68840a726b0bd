using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Bb.BusinessObjects
{
    /// <summary>
    /// Specialisation <p/> Konnektor: CRM_SP <p/> DB-Tabelle: MD_S_SPEC <p/> Content: TYP_S_SPEC
    /// </summary>
    [Crm.Contracts.BusinessObjects.BusinessObject("SP", Vertical = VerticalType.Crm)]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    public class Specialisation : BusinessObjectBase
    {
        public Specialisation()
            : base(BusinessObjectTools.GetInfoAreaService("SP"))
        {
        }

        public Specialisation(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "SP"))
        {
        }

        public Specialisation(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "SP"), recordId)
        {
        }

        public Specialisation(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Specialisation(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Specialisation(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Specialisation(InfoArea);
        }

        /// <summary>
        /// Classification
        /// </summary>
        public string Field
        {
            get { return Get(0); }
            set { Set(0, value); }
        }

        /// <summary>
        /// Specialization
        /// </summary>
        public string Occupation
        {
            get { return Get(1); }
            set { Set(1, value); }
        }

        /// <summary>
        /// Main specialization
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Sex. position no.
        /// </summary>
        public int SeqNo
        {
            get { return this.GetInt32(3, 0); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// Contribution
        /// </summary>
        public short Share
        {
            get { return this.GetPercentAsInt16(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// FreeKey 1
        /// </summary>
        public string FreeK1
        {
            get { return Get(5); }
            set { Set(5, value); }
        }

        /// <summary>
        /// FreeKey 2
        /// </summary>
        public string FreeK2
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        /// <summary>
        /// FreeKey 3
        /// </summary>
        public string FreeK3
        {
            get { return Get(7); }
            set { Set(7, value); }
        }

        /// <summary>
        /// FreeChain 1
        /// </summary>
        public string FreeC1
        {
            get { return Get(8); }
            set { Set(8, value); }
        }

        /// <summary>
        /// FreeChain 2
        /// </summary>
        public string FreeC2
        {
            get { return Get(9); }
            set { Set(9, value); }
        }

        /// <summary>
        /// FreeChain 3
        /// </summary>
        public string FreeC3
        {
            get { return Get(10); }
            set { Set(10, value); }
        }

        /// <summary>
        /// FreeNumeric 1
        /// </summary>
        public int FreeN1
        {
            get { return this.GetInt32(11, 0); }
            set { this.Set(11, value); }
        }

        /// <summary>
        /// FreeNumeric 2
        /// </summary>
        public int FreeN2
        {
            get { return this.GetInt32(12, 0); }
            set { this.Set(12, value); }
        }

        /// <summary>
        /// FreeNumeric 3
        /// </summary>
        public int FreeN3
        {
            get { return this.GetInt32(13, 0); }
            set { this.Set(13, value); }
        }

        /// <summary>
        /// Created
        /// </summary>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Last change
        /// </summary>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// Deleted
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// Completed
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// Trade
        /// </summary>
        public short CoGrp
        {
            get { return this.GetInt16(19); }
            set { this.Set(19, value); }
        }

        /// <summary>
        /// Contract no.
        /// </summary>
        public int CoNo
        {
            get { return this.GetInt32(20, 0); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// Co trade
        /// </summary>
        public short PeGrp
        {
            get { return this.GetInt16(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// Supplier
        /// </summary>
        public int PeNo
        {
            get { return this.GetInt32(22, 0); }
            set { this.Set(22, value); }
        }

        /// <summary>
        /// Created (Time)
        /// </summary>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Last change (Time)
        /// </summary>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
