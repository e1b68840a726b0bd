/*
 * Supplies the external recipients for an email built from an appointment record; it is registered
 * as the MA email message builder. One query over the MB records linked to the appointment, with
 * FI, KP and PE each joined to that root, returns one row per participant. Each row takes its
 * source record and address from KP, then PE, then FI, with an optional fallback to the FI
 * address. FindEmailAddress returns the first filled email field of a record.
 */
using System.Collections.Generic;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Services
{
    [Export( Name = "EmailMessageBuilders/MA", Scope = "$transient" )]
    internal class AppointmentEmailMessageBuilder : DefaultEmailMessageBuilder
    {
        public AppointmentEmailMessageBuilder( IServiceLocator services, RecordUid uid ) : base( services, uid )
        {
        }

        /// <summary>
        /// As an iterator, this body does not run until the caller enumerates the result, so the
        /// record check and the query happen on the first step rather than at the call.
        /// </summary>
        protected override IEnumerable<EmailParticipantBase> BuildExternalRecipients()
        {
            var appointment = this.BusinessObject;
            // Only appointments produce external recipients; any other or missing record yields
            // nothing.
            if (appointment == null || appointment.InfoArea.InfoAreaId != "MA")
            {
                yield break;
            }

            var databaseSchema = appointment.Session.DatabaseSchema;
            var companyEmailFieldIds = EmailTools.FindEmailFieldIds( databaseSchema["FI"] );
            var personEmailFieldIds = EmailTools.FindEmailFieldIds( databaseSchema["KP"] );
            var humanEmailFieldIds = EmailTools.FindEmailFieldIds( databaseSchema["PE"] );

            var query = new QueryCommand();

            // Each Plus follows AtRoot, so FI, KP and PE each link to MB and not to one another;
            // the row cells keep this order, and the loop reads index 0 as MB, 1 as FI, 2 as KP
            // and 3 as PE.
            query.Statement.From( "MB" )  // appointment
                 .Select( 6 )             // participation type
                 .Plus( "FI" ).Select( companyEmailFieldIds ).AtRoot()
                 .Plus( "KP" ).Select( personEmailFieldIds ).AtRoot()
                 .Plus( "PE" ).Select( humanEmailFieldIds );
            // Technical encoding makes the participation type in field 6 arrive as its code, which
            // GetInt32 reads below.
            query.CatalogValueEncoding = CatalogValueEncoding.Technical;
            // Limits the MB records to those linked to this appointment; at most 100 of them are
            // returned.
            query.Links = new[] { appointment.AsLink() };
            query.MaxRows = 100;

            var result = query.Execute( appointment.InfoArea.Services );
            if( result == null )
            {
                yield break;
            }

            // The option is read once, so every participant from one enumeration gets the same
            // IsActive value.
            var isActive = Options.ActivateExternalRecipients;

            foreach( var row in result.Rows )
            {
                var isFallbackAddress = false;

                var participationType = (ParticipationType)row[0].GetInt32( 6, 0 );

                // Source order is KP, then PE, then FI. For example, with KP null, a PE record
                // that has no email, and FallbackToCompany on, the result keeps the PE uid with
                // the FI address and IsFallbackAddress true; when FI itself is the source, no
                // fallback applies.
                var recpientDataSource = row[2];
                var emailAddress = FindEmailAddress( recpientDataSource, personEmailFieldIds );

                if (recpientDataSource == null)
                {
                    recpientDataSource = row[3];
                    emailAddress = FindEmailAddress( recpientDataSource, humanEmailFieldIds );
                }
                if (recpientDataSource == null)
                {
                    recpientDataSource = row[1];
                    emailAddress = FindEmailAddress( recpientDataSource, companyEmailFieldIds );
                }
                else if (string.IsNullOrEmpty( emailAddress ) && Options.FallbackToCompany)
                {
                    // Only the address comes from the company; the participant's uid stays that of
                    // the KP or PE record.
                    emailAddress = FindEmailAddress( row[1], companyEmailFieldIds ); // company
                    isFallbackAddress = true;
                }

                // A row where all three links are empty has no participant source and is skipped.
                if (recpientDataSource == null)
                {
                    continue;
                }
                var ep = new EmailRecordParticipant
                {
                    ParticipationType = participationType,
                    Uid = recpientDataSource.Uid,
                    EmailAddress = emailAddress,
                    IsActive = isActive,
                    IsFallbackAddress = isFallbackAddress
                };

                yield return ep;
            }
        }

        /// <summary>
        /// Tries the field ids in order and stops at the first non-empty value. If none is filled,
        /// it returns whatever the last id gave, which may be an empty string rather than null; an
        /// empty id list gives null.
        /// </summary>
        private static string FindEmailAddress( IBusinessObject bo, IEnumerable<int> fieldIds )
        {

            if (bo == null || fieldIds == null)
            {
                return null;
            }

            string result = null;

            foreach( var id in fieldIds )
            {
                result = bo.Get( id );
                if (!string.IsNullOrEmpty( result ))
                {
                    break;
                }
            }

            return result;

        }
    }
}
