using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;

namespace update.Crm.BusinessObjects
{
    // ReSharper disable once UnusedMember.Global
    /// <summary>
    ///     Represents a business object.
    /// </summary>
    public sealed class BusinessObject : BusinessObjectBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BusinessObject" /> class.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="infoAreaId">The information area id.</param>
        /// <param name="defaultName">Default value name.</param>
        public BusinessObject(IServiceLocator services, string infoAreaId, string defaultName = null)
            : base(services.GetInfoAreaService(infoAreaId), defaultName) {}

        /// <summary>
        ///     Initializes a new instance of the <see cref="BusinessObject" /> class.
        /// </summary>
        /// <param name="infoArea">The information area service.</param>
        /// <param name="defaultName">Default value name.</param>
        public BusinessObject(IInfoAreaService infoArea, string defaultName = null) : base(infoArea, defaultName) {}

        /// <summary>
        ///     Initializes a new instance of the <see cref="BusinessObject" /> class.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="uid">The record UID.</param>
        public BusinessObject(IServiceLocator services, RecordUid uid)
            : base(services.GetInfoAreaService(uid.InfoAreaId), uid) {}

        /// <summary>
        ///     Initializes a new instance of the <see cref="BusinessObject" /> class.
        /// </summary>
        /// <param name="infoArea">The information area service.</param>
        /// <param name="recordId">The record id.</param>
        public BusinessObject(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}

        /// <summary>
        ///     Initializes a new instance of the <see cref="BusinessObject" /> class.
        /// </summary>
        /// <param name="bo">The business object.</param>
        public BusinessObject(IBusinessObject bo) : base(bo) {}

        /// <summary>
        ///     Initializes a new instance of the <see cref="BusinessObject" /> class.
        /// </summary>
        /// <param name="infoAreaId">The information area id.</param>
        public BusinessObject(string infoAreaId) : base(BusinessObjectTools.GetInfoAreaService(infoAreaId)) {}

        /// <summary>
        ///     Initializes a new instance of the <see cref="BusinessObject" /> class.
        /// </summary>
        /// <param name="uid">The record uid.</param>
        public BusinessObject(RecordUid uid) : base(BusinessObjectTools.GetInfoAreaService(uid.InfoAreaId), uid) {}

        /// <inheritdoc />
        public override IBusinessObject CreateInstance()
        {
            // The copy is built from the same info area service but without a record id or default
            // values.
            return new BusinessObject(InfoArea);
        }
    }
}
