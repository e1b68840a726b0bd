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
    /// Service capapilities information <p/> Konnektor: CRM_SI <p/> DB-Tabelle: MD_S_INFO <p/> Content: TYP_S_INFO
    /// </summary>
    [Crm.Contracts.BusinessObjects.BusinessObject("SI", Vertical = VerticalType.Crm)]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    public class Skill : update.Crm.BusinessObjects.Skill
    {
        public Skill()
            : base(BusinessObjectTools.GetInfoAreaService("SI"), (string)null)
        {
        }

        public Skill(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "SI"), (string)null)
        {
        }

        public Skill(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "SI"), (recordId))
        {
        }

        public Skill(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Skill(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Skill(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Skill(InfoArea);
        }

        /// <summary>
        /// Service discipline
        /// </summary>
        /// <remarks>
        /// Analysis code 4 for trade and/or service discipline
        /// </remarks>
        public string ProdGrp
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        /// <summary>
        /// Specialization
        /// </summary>
        /// <remarks>
        /// Analysis code 5 for service specialization. Ex. car repair, fire alarms
        /// </remarks>
        public string Sector4
        {
            get { return Get(13); }
            set { Set(13, value); }
        }
    }
}
