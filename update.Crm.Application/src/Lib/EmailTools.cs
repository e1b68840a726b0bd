/*
 * Helpers for e-mail handling: converting international domains to ASCII, comparing addresses,
 * parsing participation types, loading attachments and participants, and finding fields of an info
 * area schema by attribute flags. The attachment and participant helpers build an object, let it
 * read itself through the service locator, and return null when reading fails. The field finders
 * return an array of field ids, or null instead of an empty list when no field matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Settings;

namespace update.Crm.Lib
{
	public static class EmailTools
	{
		/// <summary>
		/// Konvertiert den Domain-Namen von international nach ASCII.
		/// </summary>
		public static string FixInternationalDomainName(string emailAddress)
		{
			// Only the segment after the first '@' is converted, so "a@b@c" keeps "c" as it is;
			// input without '@' comes back unchanged, and null becomes an empty string.
			if (emailAddress == null)
				return string.Empty;

			var atIndex = emailAddress.Split('@');
			if (atIndex.Length < 2)
				return emailAddress;

			atIndex[1] = _idnMapper.GetAscii(atIndex[1]);
			return string.Join("@", atIndex);
		}

		public static EmailMessageAttachment ReadAttachment( IServiceLocator services, string documentKeyOrFileName )
		{
			var att = new EmailMessageAttachment {DocumentKeyOrFileName = documentKeyOrFileName};
			if( att.Read(services) )
				return att;
			return null;
		}

		public static bool EqualsEmailAddress( string emailAddress1, string emailAddress2 )
		{
			// Case-insensitive ordinal comparison, under which two null addresses count as equal.
			return string.Compare(emailAddress1, emailAddress2, StringComparison.OrdinalIgnoreCase) == 0;
		}
		
		public static bool HasEmailAddress( EmailParticipantBase participant )
		{
			return participant != null && !string.IsNullOrEmpty(participant.EmailAddress);
		}

		/// <summary>
		/// Recognizes "to", "cc" and "bcc" in any case before falling back to a case-insensitive
		/// enum parse. That parse also accepts numeric text, so "42" parses but is then rejected by
		/// the IsDefined check; unknown names throw ArgumentException, which is reported as false.
		/// On failure the out value is still To.
		/// </summary>
		public static bool TryParseParticipationType( string participationTypeName, out ParticipationType participationType )
		{
			participationType = ParticipationType.To;
			if (participationTypeName == null)
				return false;

			if (string.Compare(participationTypeName, "to", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
			{
				participationType = ParticipationType.To;
				return true;
			}
			if (string.Compare(participationTypeName, "cc", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
			{
				participationType = ParticipationType.CC;
				return true;
			}
			if (string.Compare(participationTypeName, "bcc", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
			{
				participationType = ParticipationType.BCC;
				return true;
			}

			try
			{
				participationType = (ParticipationType)Enum.Parse(typeof(ParticipationType), participationTypeName, true);
			}
			catch (ArgumentException)
			{
				return false;
			}

			return Enum.IsDefined(typeof(ParticipationType), participationType);
		}

		#region Internal methods

		internal static EmailRepParticipant CreateRepParticipant(IServiceLocator services, int repId)
		{
			Requires.NotNull(services, "services");
			var participant = new EmailRepParticipant {RepId = repId};
			if (!participant.Read(services))
				return null;
			return participant;
		}

		internal static EmailUserParticipant CreateUserParticipant(IServiceLocator services, int repId, int peGrp, int peNo)
		{
			Requires.NotNull(services, "services");
			var participant = new EmailUserParticipant {RepId = repId, PeGrp = peGrp, PeNo = peNo};
			if (!participant.Read(services))
				return null;
			return participant;
		}

		internal static IList<int> FindEmailFieldIds(IInfoAreaSchema infoAreaSchema)
		{
			return FindFieldsByAttribute(infoAreaSchema, FieldAttributes.IsEMailField);
		}

		internal static IList<int> FindDocumentFieldIds(IInfoAreaSchema infoAreaSchema)
		{
			return FindFieldsByAttribute(infoAreaSchema, FieldAttributes.IsDocumentField);
		}

		/// <summary>
		/// Collects the rep fields of the whole schema that are set automatically to the session
		/// rep.
		/// </summary>
		internal static IList<int> FindRepFieldIds(IInfoAreaSchema infoAreaSchema)
		{
			var repFieldIds = new List<int>();
			foreach( var field in infoAreaSchema.Fields )
			{
				if (field.IsRepField() && (field.Attributes & FieldAttributes.AutomaticallySetToSessionRep) != 0)
					repFieldIds.Add(field.FieldId);
			}
			if (repFieldIds.Count > 0)
				return repFieldIds.ToArray();
			return null;
		}

		/// <summary>
		/// Applies the same test as the schema-wide overload, but only to the given ids and in
		/// their order; ids absent from the schema are skipped and duplicates are kept.
		/// </summary>
		public static IList<int> FindRepFieldIds(IInfoAreaSchema infoAreaSchema, IEnumerable<int> fieldIds)
		{
			var repFieldIds = new List<int>();
			foreach (var fieldId in fieldIds)
			{
				if (infoAreaSchema.TryGetField(fieldId, out var field) 
					&& field.IsRepField()
					&& (field.Attributes & FieldAttributes.AutomaticallySetToSessionRep) != 0)
				{
					repFieldIds.Add(fieldId);
				}
			}
			if (repFieldIds.Count > 0)
				return repFieldIds.ToArray();
			return null;
		}

		/// <summary>
		/// A field matches only when every flag in attributes is set on it, so two combined flags
		/// require both; a zero mask matches every field.
		/// </summary>
		internal static IList<int> FindFieldsByAttribute( IInfoAreaSchema infoAreaSchema, FieldAttributes attributes )
		{
			var emailFieldIds = new List<int>();
			foreach( var field in infoAreaSchema.Fields )
			{
				if (attributes == (field.Attributes & attributes))
					emailFieldIds.Add(field.FieldId);
			}
			if (emailFieldIds.Count > 0)
				return emailFieldIds.ToArray();
			return null;
		}

		#endregion

		#region Internal fields

		/// <summary>
		/// One IdnMapping instance shared by all calls to FixInternationalDomainName.
		/// </summary>
		[SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "idn", Justification = "False positive!" )]
		private static readonly IdnMapping _idnMapper = new IdnMapping();

		#endregion
	}
}
