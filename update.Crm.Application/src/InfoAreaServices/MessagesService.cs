/*
 * Message service whose only addition to InfoAreaServiceBase is IAssignedToRep, reporting field id
 * 0 as RepFieldId.
 */
namespace update.Crm.InfoAreaServices
{
    using update.Crm.Contracts.Exceptions;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Schema;

    [InfoAreaService(InfoAreaIds.Messages)]
    public class MessagesService : InfoAreaServiceBase, IAssignedToRep
    {
        #region Constructors

        public MessagesService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
            :
            base(service, infoAreaId)
        {
        }
        public MessagesService(update.Lib.Contracts.Services.IServiceLocator service)
            :
            this(service, InfoAreaIds.Messages)
        {
        }

        #endregion

        #region Implementation of IAssignedToRep

        /// <summary>
        /// Virtual, so a subclass may return another field id; this one returns the constant 0.
        /// </summary>
        public virtual int RepFieldId
        {
            get { return 0; }
        }

        #endregion
    }
}
