using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.BusinessObjects
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("BL", Vertical = VerticalType.Financials)]
    [BusinessObject("B5", Vertical = VerticalType.CRM)]
    [BusinessObject("B5", Vertical = VerticalType.Accounting)]
    public class RelationLevel : BusinessObjectBase
    {
        public RelationLevel()
            :
                base(BusinessObjectTools.GetInfoAreaService(typeof (RelationLevel)))
        {
        }

        public RelationLevel(update.Lib.Contracts.Services.IServiceLocator services)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, typeof (RelationLevel)))
        {
        }

        public RelationLevel(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, typeof(RelationLevel)), recordId)
        {
        }

        public RelationLevel(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {         
        }

        public RelationLevel(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {         
        }

        public RelationLevel(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new RelationLevel(InfoArea, (string)null);
        }

        public string Relationtype
        {
            get { return Get(0); }
            set { Set(0, value); }
        }
        public string Relation
        {
            get { return Get(1); }
            set { Set(1, value); }
        }
        public string Department
        {
            get { return Get(2); }
            set { Set(2, value); }
        }
        public short Level
        {
            get { return this.GetInt16(3); }
            set { this.Set(3, value); }
        }
        public string RecipRelType
        {
            get { return Get(4); }
            set { Set(4, value); }
        }
        public string RecipRel
        {
            get { return Get(5); }
            set { Set(5, value); }
        }
        public string RecipRelBusArea
        {
            get { return Get(6); }
            set { Set(6, value); }
        }
        public short RecipRelLevel
        {
            get { return this.GetInt16(7); }
            set { this.Set(7, value); }
        }
        public int TenantNo
        {
            get { return this.GetInt32(4003, 0); }
            set { this.Set(4003, value); }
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
        public bool Hierarchy
        {
            get { return this.GetBoolean(14); }
            set { this.Set(14, value); }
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
