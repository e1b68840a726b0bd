/*
 * Contact service with three roles. It gives date-time interval access through the ContactFieldIds
 * start and end fields, and finds related records through appointment participants. Its delete can
 * be narrowed to one occurrence or made inclusive by command flags, and RepFieldId reports
 * ContactFieldIds.RepID.
 */
namespace update.Crm.InfoAreaServices
{
    using update.Crm.BusinessObjects;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Schema;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using System.Collections.Generic;
    using System.Linq;

    [InfoAreaService(InfoAreaIds.Contacts)]
    sealed class ContactsService :
      InfoAreaServiceBase
      , IDateTimeIntervalInfoArea
      , IRelatedBusinessObjectInfoArea
      , IContactsInfoAreaService
    {
        /// <summary>
        /// Static and shared by all instances. GetStart and GetEnd read it directly, while the
        /// FieldIds property returns a Clone.
        /// </summary>
        static DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
        {
            StartDateFieldId = ContactFieldIds.Date,
            StartTimeFieldId = ContactFieldIds.Time,
            EndDateFieldId = ContactFieldIds.EndDate,
            EndTimeFieldId = ContactFieldIds.EndTime
        };

        public ContactsService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
            :
            base(service, infoAreaId)
        { }
        public ContactsService(update.Lib.Contracts.Services.IServiceLocator service)
            :
            this(service, InfoAreaIds.Contacts)
        { }

        #region IDateTimeIntervalInfoArea Members

        DateTimeIntervalFieldIds IDateTimeIntervalInfoArea.FieldIds
        {
            get { return _fields.Clone(); }
        }

        public System.DateTime GetStart(IBusinessObject bo)
        {
            return bo.GetStartDateTime(_fields);
        }

        public System.DateTime GetEnd(IBusinessObject bo)
        {
            return bo.GetEndDateTime(_fields);
        }

        #endregion

        #region IRelatedBusinessObjectInfoArea Members

        /// <summary>
        /// Passes the contact's Uid to InfoAreaTools.FindLinkedVia, with AppointmentParticipants as
        /// the linking info area. bo is read without a null check, so a null argument fails at
        /// bo.Uid.
        /// </summary>
        public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
        {
            return InfoAreaTools.FindLinkedVia(this.Services, bo.Uid, InfoAreaIds.AppointmentParticipants, options);
        }

        /// <summary>
        /// Returns the first record FindRelated yields for a BusinessObject built from recordId, or
        /// null when there is none.
        /// </summary>
        public IBusinessObject ReadRelatedBusinessObject(Contracts.RecordId recordId, FindRelatedOptions options)
        {
            return FindRelated(new BusinessObject(this, recordId), options).FirstOrDefault();
        }

        #endregion

        #region IContactsService Members

        /// <summary>
        /// Same flag handling as the participants delete: the 0x300000 bits are cleared, then
        /// 0x100000 is set for Occurrence or 0x200000 for Inclusive. Other scopes keep the
        /// command's default Flags.
        /// </summary>
        public void Delete(Contracts.RecordId recordId, RecurringOperationScope scope)
        {
            var cmd = CreateCommand<IDeleteCommand>();
            cmd.RecordId = recordId;
            switch (scope)
            {
                case RecurringOperationScope.Occurrence:
                    cmd.Flags &= ~0x300000;
                    cmd.Flags |= 0x100000;
                    break;
                case RecurringOperationScope.Inclusive:
                    cmd.Flags &= ~0x300000;
                    cmd.Flags |= 0x200000;
                    break;
            }
            cmd.Execute();
        }

        public int RepFieldId
        {
            get { return ContactFieldIds.RepID; }
        }
        #endregion
    }
}
