using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.BusinessObjects
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("10")]
    public class RepReference : BusinessObjectBase
    {
        public RepReference()
            : 
                base(BusinessObjectTools.GetInfoAreaService("10"))
        {
        }

        public RepReference(update.Lib.Contracts.Services.IServiceLocator services)
            : 
                this(
                BusinessObjectTools.GetInfoAreaService(services, "10"))
        {
        }

        public RepReference(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, "10"), recordId)
        {
        }

        public RepReference(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {         
        }

        public RepReference(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {         
        }

        public RepReference(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new RepReference(InfoArea, (string)null);
        }

        public string LinkType
        {
            get { return Get(4006); }
            set { Set(4006, value); }
        }
        public short LinkStatNo
        {
            get { return this.GetInt16(4007); }
            set { this.Set(4007, value); }
        }
        public int LinkSeqNo
        {
            get { return this.GetInt32(4008, 0); }
            set { this.Set(4008, value); }
        }
        public int FieldNumber
        {
            get { return this.GetInt32(3, 0); }
            set { this.Set(3, value); }
        }
        public int RowNumber
        {
            get { return this.GetInt32(4, 0); }
            set { this.Set(4, value); }
        }
        public int RepID
        {
            get { return this.GetInt32(5, 0); }
            set { this.Set(5, value); }
        }
        public int RepGrpID
        {
            get { return this.GetInt32(6, 0); }
            set { this.Set(6, value); }
        }
        public string PartType
        {
            get { return Get(7); }
            set { Set(7, value); }
        }
        public short CoGrp
        {
            get { return this.GetInt16(8); }
            set { this.Set(8, value); }
        }
        public int CoNo
        {
            get { return this.GetInt32(9, 0); }
            set { this.Set(9, value); }
        }
        public short PeGrp
        {
            get { return this.GetInt16(10); }
            set { this.Set(10, value); }
        }
        public int PeNo
        {
            get { return this.GetInt32(11, 0); }
            set { this.Set(11, value); }
        }
        public string Rep
        {
            get { return Get(12); }
            set { Set(12, value); }
        }
        public string RepGrp
        {
            get { return Get(13); }
            set { Set(13, value); }
        }
    }
}
