/*
 * Lets an activity execution own a mailing format by keeping the format's uid in its field 3.
 * TakeFormatOwnership reads field 4 of a record in info area "FT" and writes that value into field
 * 3. LoadOwnedFormat later reads field 3 back and asks IFormatsService for the full format. The
 * load, new and ownership methods accept only the alias "Mailing", which ToFormatType maps to
 * FormatType.Mailing.
 */
namespace update.Crm.InfoAreaServices
{
    using update.Crm.BusinessObjects;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using update.Lib.Extensions;
    using System;
    using System.Globalization;

    [InfoAreaService(InfoAreaIds.ActivityExecutions)]
    public class ActivityExecutionsService : InfoAreaServiceBase, IFormatOwner
    {
        public const string FormatAliasMailing = "Mailing";

        public ActivityExecutionsService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {
        }

        public ActivityExecutionsService(update.Lib.Contracts.Services.IServiceLocator service)
            : this(service, InfoAreaIds.ActivityExecutions)
        {
        }

        #region Implementation of IFormatOwner

        /// <summary>
        /// The checks run in this order, and each throws: null alias, an alias other than
        /// "Mailing", an invalid record id. A record that is not found, or an empty field 3,
        /// returns null instead of throwing.
        /// </summary>
        public virtual Format LoadOwnedFormat(Contracts.RecordId recordId, string alias)
        {
            if (alias == null)
            {
                throw new ArgumentNullException("alias");
            }
            if (alias != FormatAliasMailing)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Unsupport format alias '{0}'", alias));
            }
            if (recordId.IsInvalid)
            {
                throw new ArgumentException("Cannot load a format without a valid record id.");
            }

            var bo = this.Read(recordId, 3);
            if (bo == null)
            {
                return null;
            }

            var formatUid = bo.Get(3);
            if (string.IsNullOrEmpty(formatUid))
            {
                return null;
            }

            // For "Mailing" the format type is FormatType.Mailing, and IFormatsService.Read is
            // called with it and the FullFormat scope.
            var svc = Services.Get<Contracts.Services.IFormatsService>();
            var formatType = ((IFormatOwner)this).ToFormatType(alias);
            return svc.Read(formatType, formatUid, update.Crm.Core.Contracts.FormatScope.FullFormat).As<Format>();
        }

        /// <summary>
        /// Only constructs a Format with the service locator and the alias's format type; nothing
        /// here stores it or links it to a record.
        /// </summary>
        public virtual Format NewFormat(string alias)
        {
            if (alias == null)
            {
                throw new ArgumentNullException("alias");
            }
            if (alias != FormatAliasMailing)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Unsupported format alias '{0}'", alias));
            }

            return new Format(Services) { FormatType = ((IFormatOwner)this).ToFormatType(alias) };
        }

        /// <summary>
        /// "Mailing" yields FormatType.Mailing; any other alias, including null, yields the enum
        /// value cast from -1.
        /// </summary>
        public virtual update.Crm.Contracts.Catalogs.FormatType ToFormatType(string alias)
        {
            if (alias != null)
            {
                switch (alias)
                {
                    case FormatAliasMailing: return Contracts.Catalogs.FormatType.Mailing;
                }
            }

            return (update.Crm.Contracts.Catalogs.FormatType)(-1);
        }

        /// <summary>
        /// Uses the same alias and record-id checks as LoadOwnedFormat. A missing activity
        /// execution, however, throws CrmBaseException with MissingActivityExecution instead of
        /// returning null.
        /// </summary>
        public virtual void TakeFormatOwnership(Contracts.RecordId recordId, string alias, Contracts.RecordId formatRecordId)
        {
            if (alias == null)
            {
                throw new ArgumentNullException("alias");
            }
            if (alias != FormatAliasMailing)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Unsupport format alias '{0}'", alias));
            }
            if (recordId.IsInvalid)
            {
                throw new ArgumentException("Cannot take ownership of a format without a valid record id.");
            }

            // Load the activity execution
            var bo = this.Read(recordId);
            if (bo == null)
            {
                throw new Contracts.Exceptions.CrmBaseException(Contracts.ErrorUids.Default.MissingActivityExecution);
            }

            // Load the format
            var formatBo = formatRecordId.IsInvalid ? null : Services.GetInfoAreaService("FT").Read(formatRecordId, 4);

            // Set the format uid and update the activity execution
            var formatUid = formatBo == null ? String.Empty : formatBo.Get(4);
            // When formatRecordId is invalid or the "FT" record is not found, an empty string is
            // written here, so a later LoadOwnedFormat returns null.
            bo.Set(3, formatUid);

            // The new field 3 value is stored only through this Update call.
            this.Update(bo);
        }

        #endregion
    }
}
