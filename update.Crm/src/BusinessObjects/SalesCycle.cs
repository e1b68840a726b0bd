namespace update.Crm.BusinessObjects
{
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;

[GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
[ExcludeFromCodeCoverage()]
[BusinessObject("VR")]
public class SalesCycle : BusinessObjectBase
{
    public SalesCycle() : base(BusinessObjectTools.GetInfoAreaService("VR"))
    {
    }

    public SalesCycle(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "VR"))
    {
    }

    public SalesCycle(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "VR"), recordId)
    {
    }

    public SalesCycle(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
    {
    }

    public SalesCycle(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
    {
    }

    public SalesCycle(IBusinessObject bo) : base(bo)
    {
    }

    public override IBusinessObject CreateInstance()
    {
        return new SalesCycle(this.InfoArea);
    }

    #region public properties

    public Int16 StatNo
    {
        get { return this.GetInt16(0); }
        set { this.Set(0, value); }
    }

    public Int32 SeqNo
    {
        get { return this.GetInt32(1); }
        set { this.Set(1, value); }
    }

    public DateTime StartDate
    {
        get { return this.GetDate(2); }
        set { this.Set(2, value); }
    }

    public DateTime EndDate
    {
        get { return this.GetDate(3); }
        set { this.Set(3, value); }
    }

    public String Department
    {
        get { return this.Get(4); }
        set { this.Set(4, value); }
    }

    public String Title
    {
        get { return this.Get(5); }
        set { this.Set(5, value); }
    }

    public Int32 Priority
    {
        get { return this.GetInt32(6); }
        set { this.Set(6, value); }
    }

    public Int32 RepID
    {
        get { return this.GetInt32(7); }
        set { this.Set(7, value); }
    }

    public Int32 RepGrpID
    {
        get { return this.GetInt32(8); }
        set { this.Set(8, value); }
    }

    public String TargetDesc
    {
        get { return this.Get(9); }
        set { this.Set(9, value); }
    }

    public String TargetDesc2
    {
        get { return this.Get(10); }
        set { this.Set(10, value); }
    }

    public String TargetDesc3
    {
        get { return this.Get(11); }
        set { this.Set(11, value); }
    }

    public String TargetDesc4
    {
        get { return this.Get(12); }
        set { this.Set(12, value); }
    }

    public Int32 TenantNo
    {
        get { return this.GetInt32(4003); }
        set { this.Set(4003, value); }
    }

    public String Rep
    {
        get { return this.Get(14); }
        set { this.Set(14, value); }
    }

    public String RepGrp
    {
        get { return this.Get(15); }
        set { this.Set(15, value); }
    }

    public DateTime New
    {
        get { return this.GetDate(4010); }
        set { this.Set(4010, value); }
    }

    public DateTime Upd
    {
        get { return this.GetDate(4011); }
        set { this.Set(4011, value); }
    }

    public Boolean DelCd
    {
        get { return this.GetBoolean(4013); }
        set { this.Set(4013, value); }
    }

    public Int16 Astnr
    {
        get { return this.GetInt16(4012); }
        set { this.Set(4012, value); }
    }

    public Boolean CmCd
    {
        get { return this.GetBoolean(4014); }
        set { this.Set(4014, value); }
    }

    public String Status
    {
        get { return this.Get(21); }
        set { this.Set(21, value); }
    }

    public TimeSpan NewTime
    {
        get { return this.GetTime(4015); }
        set { this.Set(4015, value); }
    }

    public TimeSpan UpdTime
    {
        get { return this.GetTime(4016); }
        set { this.Set(4016, value); }
    }

    #endregion
}


}
