/*
 * Defines three email participants whose Read fills the base's Name and EmailAddress from CRM
 * records and returns false when the source record is missing. A record participant reads the
 * record its Uid points to. A rep participant reads the ID info area and falls back to the first
 * linked KP record. A user participant reads KP by PeGrp and PeNo and falls back to the rep in ID.
 * In each source the address is the first non-empty value among the fields FindEmailFieldIds
 * returns, in that order, and Read still returns true if none is found. Equals matches the
 * identity keys first, treats two empty addresses as equal, and otherwise defers to the base
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Services
{
    public class EmailRecordParticipant : EmailParticipantBase
    {
        public Contracts.RecordUid Uid { get; set; }

        /// <summary>
        /// An invalid Uid returns false without querying. Name is selected only when the schema has
        /// a field called "Name", otherwise Name keeps its earlier value.
        /// </summary>
        public override Boolean Read(IServiceLocator services)
        {
            Requires.NotNull(services, "services");

            if (!Uid.IsValid)
                return false;

            IReadCommand rc = services.From(Uid);
            IInfoAreaSchema schema = rc.InfoArea.Schema;

            IList<Int32> emailFieldIds = EmailTools.FindEmailFieldIds(schema);

            rc.Select(emailFieldIds);

            Int32 nameFieldId;
            Boolean selectName = schema.TryGetFieldId("Name", out nameFieldId);

            if (selectName)
                rc.Select(nameFieldId);

            IBusinessObject record = rc.Execute();
            if (record == null)
                return false;

            String emailAddress = null;
            // Stops at the first non-empty value: with email fields [a, b, c] where a is empty and
            // b holds an address, b is taken and c is never read.
            for (Int32 i = 0; i < emailFieldIds.Count && String.IsNullOrEmpty(emailAddress); ++i)
                emailAddress = record.Get(emailFieldIds[i]);
            EmailAddress = emailAddress;

            if (selectName)
                Name = record.Get(nameFieldId);

            return true;
        }

        public override bool Equals(EmailParticipantBase other)
        {
            if (other == null)
                return false;

            EmailRecordParticipant sameType = other as EmailRecordParticipant;
            if (sameType == null)
                return false;

            if (!Uid.Equals(sameType.Uid))
                return false;

            // Once the Uids match, two participants without addresses count as equal even if the
            // base comparison would differ.
            if (String.IsNullOrEmpty(EmailAddress) && String.IsNullOrEmpty(other.EmailAddress))
                return true;

            return base.Equals(other);
        }

        public override String ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}<{1}> ({2}, Record {3})", Name, EmailAddress, ParticipationType, Uid);
        }
    }

    public class EmailRepParticipant : EmailParticipantBase
    {
        public Int32 RepId { get; set; }

        public RecordId RecordId { get; set; }

        /// <summary>
        /// Looks up the rep in ID with the RepTools filter for RepId and uses field 3 as the name.
        /// A missing rep returns false.
        /// </summary>
        public override bool Read(IServiceLocator services)
        {
            Requires.NotNull(services, "services");

            var idArea = services.GetInfoAreaService("ID");
            IList<Int32> emailFieldIds = EmailTools.FindEmailFieldIds(idArea.Schema);

            var query = idArea.CreateCommand<IFindCommand>();
            query.Select(emailFieldIds);
            query.Select(63, 61, 3);
            query.Where(RepTools.CreateFilterFor(RepId));

            IBusinessObject rep = query.ExecuteSingle();
            if (rep == null)
                return false;

            String name = rep.Get(3);
            String emailAddress = null;

            for (Int32 i = 0; i < emailFieldIds.Count && String.IsNullOrEmpty(emailAddress); ++i)
                emailAddress = rep.Get(emailFieldIds[i]);

            // Only when the rep has no address is the first KP record linked to it searched for
            // one.
            if (String.IsNullOrEmpty(emailAddress))
            {
                var kpArea = services.GetInfoAreaService("KP");
                IList<Int32> kpEmailFields = EmailTools.FindEmailFieldIds(kpArea.Schema);
                IBusinessObject kpPerson = kpArea.FindFirst(rep.AsLink(), kpEmailFields);

                if (kpPerson != null)
                {
                    for (Int32 i = 0; i < kpEmailFields.Count && String.IsNullOrEmpty(emailAddress); ++i)
                        emailAddress = kpPerson.Get(kpEmailFields[i]);
                }
            }

            Name = name;
            EmailAddress = emailAddress;

            return true;
        }

        public override bool Equals(EmailParticipantBase other)
        {
            if (other == null)
                return false;

            EmailRepParticipant sameType = other as EmailRepParticipant;

            if (sameType == null)
                return false;

            if (RepId != sameType.RepId)
                return false;

            if (String.IsNullOrEmpty(EmailAddress) && String.IsNullOrEmpty(other.EmailAddress))
                return true;

            return base.Equals(other);
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}<{1}> ({2}, Rep {3})", Name, EmailAddress, ParticipationType, RepId);
        }
    }

    public class EmailUserParticipant : EmailParticipantBase
    {
        public Int32 PeGrp { get; set; }

        public Int32 PeNo { get; set; }

        public Int32 RepId { get; set; }

        public RecordId RecordId { get; set; }

        /// <summary>
        /// Searches KP for the person matching both PeGrp and PeNo. Its first and last name give
        /// the name, and the first KP record linked to it gives the address.
        /// </summary>
        public override bool Read(IServiceLocator services)
        {
            Requires.NotNull(services, "services");

            var kpArea = services.GetInfoAreaService("KP");
            IList<Int32> kpEmailFields = EmailTools.FindEmailFieldIds(kpArea.Schema);

            var query = kpArea.CreateCommand<IFindCommand>();
            query.Select(kpEmailFields);
            query.Select(PersonFieldIds.FirstName);
            query.Select(PersonFieldIds.LastName);
            query.Where(Filters.Filter.And(Filters.Filter.Equals(PersonFieldIds.PeGrp, Filters.Filter.Value(PeGrp)), Filters.Filter.Equals(PersonFieldIds.PeNo, Filters.Filter.Value(PeNo))));

            IBusinessObject person = query.ExecuteSingle();

            String emailAddress = null;
            String name = String.Empty;

            if (person != null)
            {
                // For example, "Ann" and "Lee" give "Ann Lee"; two empty names give a single
                // space.
                name = String.Format(CultureInfo.CurrentCulture, "{0} {1}", person.Get(PersonFieldIds.FirstName), person.Get(PersonFieldIds.LastName));

                IBusinessObject kpPerson = kpArea.FindFirst(person.AsLink(), kpEmailFields);
                if (kpPerson != null)
                {
                    for (Int32 i = 0; i < kpEmailFields.Count && String.IsNullOrEmpty(emailAddress); ++i)
                        emailAddress = kpPerson.Get(kpEmailFields[i]);
                }
            }

            // When no address is found in KP, the rep in ID is used, and its field 3 replaces the
            // person's name. If that rep is missing, Read returns false and neither property is
            // set, even when the person was found.
            if (String.IsNullOrEmpty(emailAddress))
            {
                var idArea = services.GetInfoAreaService("ID");
                IList<Int32> idEmailFields = EmailTools.FindEmailFieldIds(idArea.Schema);

                var idQuery = idArea.CreateCommand<IFindCommand>();
                idQuery.Select(idEmailFields);
                idQuery.Select(3);
                idQuery.Where(RepTools.CreateFilterFor(RepId));
                IBusinessObject rep = idQuery.ExecuteSingle();

                if (rep == null)
                    return false;

                name = rep.Get(3);
                for (Int32 i = 0; i < idEmailFields.Count && String.IsNullOrEmpty(emailAddress); ++i)
                    emailAddress = rep.Get(idEmailFields[i]);
            }

            Name = name;
            EmailAddress = emailAddress;

            return true;
        }

        public override bool Equals(EmailParticipantBase other)
        {
            if (other == null)
                return false;

            EmailUserParticipant sameType = other as EmailUserParticipant;

            if (sameType == null)
                return false;

            // All three keys must match before the address comparison.
            if (RepId != sameType.RepId || PeGrp != sameType.PeGrp || PeNo != sameType.PeNo)
                return false;

            if (String.IsNullOrEmpty(EmailAddress) && String.IsNullOrEmpty(other.EmailAddress))
                return true;

            return base.Equals(other);
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}<{1}> ({2}, Rep {3}, PeGrp {4}, PeNo {5})", Name, EmailAddress, ParticipationType, RepId, PeGrp, PeNo);
        }
    }
}
