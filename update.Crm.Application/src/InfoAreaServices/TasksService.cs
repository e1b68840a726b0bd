/*
 * Gives the task info area "A1" a rep field id and a start/end interval built from fixed date and
 * time field ids. GetStart and GetEnd pass the shared static field set to business object
 * extension methods. The interval members are implemented explicitly, so callers reach them only
 * through IDateTimeIntervalInfoArea.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using System;

namespace update.Crm.InfoAreaServices
{
    #region TasksService

    /// <summary>
    /// Special support for the task info area &quot;A1&quot;.
    /// </summary>
    [InfoAreaService("A1")]
    internal sealed class TasksService : InfoAreaServiceBase,
        IDateTimeIntervalInfoArea, IAssignedToRep
    {
        public const string RelatedAppointment = "$RelatedAppointment";

        #region Constructors

        public TasksService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {}

        public TasksService(IServiceLocator service)
            : this(service, "A1")
        {}

        #endregion Constructors

        #region Field IDs

        /// <summary>
        /// Fixed at 4 for every instance, whatever info area id was passed to the constructor.
        /// </summary>
        public int RepFieldId { get { return 4; } }

        #endregion Field IDs

        #region IDateTimeIntervalInfoArea Members

        /// <summary>
        /// Date and time are kept in separate fields: 38 and 39 for the start, 40 and 41 for the
        /// end. This single static set is shared by all instances.
        /// </summary>
        private static readonly DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
        {
            StartDateFieldId = 38,
            StartTimeFieldId = 39,
            EndDateFieldId   = 40,
            EndTimeFieldId   = 41,
        };

        DateTimeIntervalFieldIds IDateTimeIntervalInfoArea.FieldIds
        {
            // Callers get the result of Clone rather than the static instance that GetStart and
            // GetEnd read.
            get { return _fields.Clone(); }
        }

        DateTime IDateTimeIntervalInfoArea.GetStart(IBusinessObject bo)
        {
            return bo.GetStartDateTime(_fields);
        }

        DateTime IDateTimeIntervalInfoArea.GetEnd(IBusinessObject bo)
        {
            return bo.GetEndDateTime(_fields);
        }

        #endregion IDateTimeIntervalInfoArea Members
    }

    #endregion TasksService
}
