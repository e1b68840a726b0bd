namespace update.Crm.BusinessObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using Contracts;
    using Contracts.BusinessObjects;
    using Contracts.InfoAreaServices;
    using Extensions;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("I3")]
    public class LoginRight : BusinessObjectBase
    {
        public LoginRight()
            : base(BusinessObjectTools.GetInfoAreaService("I3"))
        {
        }

        public LoginRight(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "I3"), (string)null)
        {
        }

        public LoginRight(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "I3"), recordId)
        {
        }

        public LoginRight(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public LoginRight(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public LoginRight(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new LoginRight(InfoArea, (string)null);
        }

        public short CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public int CoNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        public short PeGrp
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

        public int PeNo
        {
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        }

        public string Name
        {
            get { return Get(4); }
            set { Set(4, value); }
        }

        public string Password
        {
            get { return Get(5); }
            set { Set(5, value); }
        }

        public string Directory
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        public bool Password2
        {
            get { return this.GetBoolean(7); }
            set { this.Set(7, value); }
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
