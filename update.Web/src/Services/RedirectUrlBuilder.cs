/*
 * Builds a redirect URL by filling the placeholders of a parameter string with field values from
 * up to six CRM records. Execute calls BuildUrlParameters, which first replaces $cur session
 * variables and then parses the remaining placeholders to learn which records and fields are
 * needed. Records 1 to 3 are read by their uids, records 4 and 5 are the first records of their
 * info areas linked to record 1, and record 6 is linked to record 2. A formatter then writes the
 * URL-encoded values into the text, which is stored back in Options and combined with Options.Url.
 */
namespace update.Web.Services
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Web;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Links;
	using update.Crm.Contracts.Services;
	using update.Crm.Extensions;
	using update.Crm.Filters;
	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	/// <summary>
	/// A class that is responsible for preparing URLs for use by some web
	/// module pages. Its aim is to split the url
	/// preparation logic.
	/// </summary>
	internal class RedirectUrlBuilder
	{
		/// <summary>
		/// Number of record slots; placeholder record numbers 1 to 6 map to Uid1 to Uid3 and
		/// InfoAreaId4 to InfoAreaId6 of Options.
		/// </summary>
		private const int MaxRecords = 6;

		public IServiceLocator Services { get; private set; }

		/// <summary>
		/// Must be set before Execute; BuildUrlParameters overwrites its UrlParameters with the
		/// substituted text.
		/// </summary>
		public RedirectUrlBuilderOptions Options { get; set; }

		public RedirectUrlBuilder(IServiceLocator services)
		{
			Services = services;
		}

		[NotNull]
		public string Execute()
		{
			// With empty UrlParameters no record is read and Url is returned as it is.
			string url = string.IsNullOrEmpty(Options.UrlParameters)
							 ? Options.Url
							 : UriTools.CombineWithParameters(Options.Url, BuildUrlParameters());

			// about:blank replaces a null URL so the NotNull contract of Execute holds.
			return url ?? "about:blank";
		}

		private string BuildUrlParameters()
		{
			// Slot i holds record i+1; a slot stays null when its record is not referenced, its
			// uid is invalid or its parent record is missing, and the formatter then writes an
			// empty value.
			var boArray = new IBusinessObject[MaxRecords];

			// Session variables are substituted first, so their values are already part of the
			// text when placeholders are parsed.
			Options.UrlParameters = ReplaceVariables(Options.UrlParameters);
			IList<RequiredField> requiredFields = GetRequiredFields(Options.UrlParameters);

			if (Options.Uid1.IsValid)
			{
				// Record 1 is also loaded when only records 4 or 5 are referenced, because those
				// are found through a link to it.
				if (IsRecordRequired(requiredFields, 0) ||
					IsRecordRequired(requiredFields, 3) ||
					IsRecordRequired(requiredFields, 4))
				{
					boArray[0] = GetBusinessObject(Options.Uid1,
												   GetOutputFieldIds(requiredFields, 0),
												   Options);
				}
			}

			if (Options.Uid2.IsValid)
			{
				// Record 2 is likewise needed as the link parent of record 6.
				if (IsRecordRequired(requiredFields, 1) ||
					IsRecordRequired(requiredFields, 5))
				{
					boArray[1] = GetBusinessObject(Options.Uid2,
												   GetOutputFieldIds(requiredFields, 1),
												   Options);
				}
			}

			if (Options.Uid3.IsValid)
			{
				if (IsRecordRequired(requiredFields, 2))
				{
					boArray[2] = GetBusinessObject(Options.Uid3,
												   GetOutputFieldIds(requiredFields, 2),
												   Options);
				}
			}

			// Linked records are read only after their parent, since the parent business object
			// becomes the link of their query.
			if (!string.IsNullOrEmpty(Options.InfoAreaId4) &&
				boArray[0] != null &&
				IsRecordRequired(requiredFields, 3))
			{
				boArray[3] = GetLinkedBusinessObject(Options.InfoAreaId4,
													 boArray[0],
													 GetOutputFieldIds(requiredFields, 3),
													 Options);
			}

			if (!string.IsNullOrEmpty(Options.InfoAreaId5) &&
				boArray[0] != null &&
				IsRecordRequired(requiredFields, 4))
			{
				boArray[4] = GetLinkedBusinessObject(Options.InfoAreaId5,
													 boArray[0],
													 GetOutputFieldIds(requiredFields, 4),
													 Options);
			}

			if (!string.IsNullOrEmpty(Options.InfoAreaId6) &&
				boArray[1] != null &&
				IsRecordRequired(requiredFields, 5))
			{
				boArray[5] = GetLinkedBusinessObject(Options.InfoAreaId6,
													 boArray[1],
													 GetOutputFieldIds(requiredFields, 5),
													 Options);
			}

			// The formatter reads the slots filled above; placeholders that cannot be parsed
			// become empty strings.
			Options.UrlParameters = Options.UrlParameters.FormatVar(CreatePlaceholderFormatter(boArray));

			return Options.UrlParameters;
		}

		/// <summary>
		/// Reads one record by uid with just the requested field ids; a record referenced only
		/// through ID or EXT gets an empty field list.
		/// </summary>
		private IBusinessObject GetBusinessObject(RecordUid uid, IEnumerable<int> fieldIds, RedirectUrlBuilderOptions options)
		{
			var query = Services.From(uid).Select(fieldIds);
			query.CatalogValueEncoding = options.CatalogValueEncoding;
			return query.Execute();
		}

		private IBusinessObject GetLinkedBusinessObject(string infoAreaId, IBusinessObject bo, IEnumerable<int> fieldIds, RedirectUrlBuilderOptions options)
		{
			var query = Services.FromInfoArea(infoAreaId);
			// Only the first linked record is used, so one row is enough;
			// FirstBusinessObjectOrDefault leaves the slot null when nothing is linked.
			query.MaxRows = 1;
			query.Links = new IBusinessObjectLink[] { bo.AsLink() };
			query.OutputFields.Add(fieldIds);
			query.CatalogValueEncoding = options.CatalogValueEncoding;

			query.Execute();

			return query.Results.FirstBusinessObjectOrDefault();
		}

		/// <summary>
		/// Returns the callback FormatVar runs for each placeholder: a field placeholder yields
		/// bo.Get of its field id, EXT yields the external key for the parameter, ID yields the
		/// record id, and the value is URL-encoded. For "2:ID" with record 2 loaded, the output is
		/// the record id of the record behind Uid2.
		/// </summary>
		private Func<string, string> CreatePlaceholderFormatter(IList<IBusinessObject> bos)
		{
			return (s) =>
			{
				string output = string.Empty;
				RequiredField field = ParseRequiredField(s);

				if (field == null)
				{
					return output;
				}

				IBusinessObject bo = bos[field.RecordIndex];

				if (bo == null)
				{
					return output;
				}

				// Function placeholders keep the default FieldId of -1, which is how they are told
				// apart from field placeholders.
				if (field.FieldId >= 0)
				{
					output = bo.Get(field.FieldId);
				}
				else
				{
					switch (field.Function)
					{
						case "EXT":
							output = bo.GetExternalKey(field.Parameter);
							break;

						case "ID":
							output = bo.Uid.RecordId.ToString();
							break;
					}
				}

				return HttpUtility.UrlEncode(output);
			};
		}

		private string ReplaceVariables(string urlParameters)
		{
			// Example: "a=$curUser;&b=1" splits into "a=" and "User;&b=1", and the second part
			// becomes the encoded user name followed by "&b=1".
			string[] urlParts = urlParameters.Split("$cur");

			if (urlParts.Length == 1)
			{
				return urlParameters;
			}

			string result = urlParts.First() +
							urlParts.Skip(1).Select(ReplaceVariablePart).Join(string.Empty);

			return result;
		}

		private string ReplaceVariablePart(string urlParametersPart)
		{
			// Each $cur variable must end with ';'; without it IndexOf gives -1 and Substring
			// throws ArgumentOutOfRangeException.
			int parameterEnd = urlParametersPart.IndexOf(';');
			string parameterName = "$cur" + urlParametersPart.Substring(0, parameterEnd);

			string parameterValue = GetExpressionValue(parameterName);

			// The ';' terminator is dropped when the variable resolves; an unresolved variable is
			// kept verbatim with its ';'.
			return (parameterValue != null ? HttpUtility.UrlEncode(parameterValue) : parameterName + ";")
				   + urlParametersPart.Substring(parameterEnd + 1);
		}

		[CanBeNull]
		private string GetExpressionValue(string variableName)
		{
			ICrmBaseSession crmSession = Services.Get<ICrmBaseSession>();

			switch (variableName)
			{
				// user account
				case "$curUser":
					return crmSession.User.UserName;

				// user representative id
				case "$curRep":
					return crmSession.User.RepId.ToString(CultureInfo.InvariantCulture);

				// user representative name
				case "$curRepName":
					return crmSession.User.RepName;

				// user representative e-mail address
				case "$curRepEmail1":
					return crmSession.User.Rep.Get(27);

				// user representative e-mail address
				case "$curRepEmail2":
					return crmSession.User.Rep.Get(66);

				// user representative tenant id
				case "$curTenant":
					return crmSession.User.Rep.Get(4003);

				// user representative tenant name
				case "$curTenantName":
					return crmSession.User.Rep.Get(65);

				// Names not matched above are evaluated as expressions; null is returned unless
				// the result refers to a valid field, and the caller then keeps the variable text.
				default:

					// evaluate expression as filter
					IExpressionEvaluationResult result =
					Services.Get<IExpressionsService>().EvaluateExpression(
						Services,
						variableName,
						ExpressionEvaluationPolicies.ExecuteSideEffects
							| ExpressionEvaluationPolicies.IgnoreNamedFilters
							| ExpressionEvaluationPolicies.IncludeVariables);

					if (result != null && result.Field.IsValid)
					{
						return FilterTools.ValueToFilterString(Services, result);
					}

					return null;
			}
		}

		private IList<RequiredField> GetRequiredFields(string urlParameters)
		{
			var fields = new List<RequiredField>();

			// FormatVar is used here only to visit every placeholder; its formatted result is
			// discarded and the callback returns each placeholder unchanged.
			urlParameters.FormatVar(
				s =>
				{
					RequiredField f = ParseRequiredField(s);

					if (f != null)
					{
						fields.Add(f);
					}

					return s;
				});

			return fields;
		}

		[CanBeNull]
		private RequiredField ParseRequiredField(string value)
		{
			// Placeholders have the form record:field or record:function[:parameter] with a
			// 1-based record number. "1:2" gives record index 0 and field id 2; "4:EXT:a:b" gives
			// record index 3, function EXT and parameter "a:b"; "3:Name" resolves the field name
			// through the info area of Uid3.
			var tokens = value.Split(new[] { ':' });

			if (tokens.Length < 2)
			{
				return null;
			}

			int recordIndex = tokens[0].TryParseInt32(-1);

			// Zero, negative and non-numeric record numbers, the latter parsed as -1, are
			// rejected.
			if (recordIndex <= 0)
			{
				return null;
			}

			// NOTE: Zero-based index to an item is needed here.
			recordIndex--;

			if (IsFunction(tokens[1]))
			{
				// Joining the remaining tokens keeps colons inside the parameter.
				string parameter = string.Join(":", tokens.Skip(2));

				return new RequiredField
						   {
							   RecordIndex = recordIndex,
							   Function = tokens[1],
							   Parameter = parameter
						   };
			}

			int fieldId;

			if (int.TryParse(tokens[1], out fieldId))
			{
				if (fieldId >= 0)
				{
					return new RequiredField
							   {
								   RecordIndex = recordIndex,
								   FieldId = fieldId
							   };
				}

				return null;
			}

			// A token that is neither a function nor a number is taken as a field name in that
			// record's info area; RecordIndexToInfoAreaId expects the 1-based number, hence the
			// +1.
			string infoAreaId = RecordIndexToInfoAreaId(recordIndex + 1);

			if (string.IsNullOrEmpty(infoAreaId))
			{
				return null;
			}

			IInfoAreaService infoAreaService = Services.GetInfoAreaService(infoAreaId);

			return new RequiredField
					   {
						   RecordIndex = recordIndex,
						   FieldId = infoAreaService.ToFieldId(tokens[1])
					   };
		}

		/// <summary>
		/// Maps a 1-based record number to its info area: the uid's info area for 1 to 3, the
		/// configured id for 4 to 6; any other number throws.
		/// </summary>
		private string RecordIndexToInfoAreaId(int recordIndex)
		{
			RedirectUrlBuilderOptions output = Options;

			switch (recordIndex)
			{
				case 1: return output.Uid1.InfoAreaId;
				case 2: return output.Uid2.InfoAreaId;
				case 3: return output.Uid3.InfoAreaId;
				case 4: return output.InfoAreaId4;
				case 5: return output.InfoAreaId5;
				case 6: return output.InfoAreaId6;
				default:
					throw new ArgumentOutOfRangeException("recordIndex");
			}
		}

		private static bool IsFunction(string value)
		{
			// The check is ordinal and case-sensitive, so "ext" is treated as a field name.
			return string.CompareOrdinal(value, "EXT") == 0
				   || string.CompareOrdinal(value, "ID") == 0;
		}

		private static bool IsRecordRequired(IEnumerable<RequiredField> fields, int recordIndex)
		{
			return fields != null && fields.Any(t => t.RecordIndex == recordIndex);
		}

		private static IEnumerable<int> GetOutputFieldIds(IEnumerable<RequiredField> fields, int recordIndex)
		{
			// Function entries are excluded by their FieldId of -1; duplicate field ids are passed
			// on as they are.
			return fields.Where(f => f.RecordIndex == recordIndex && f.FieldId >= 0)
				         .Select(f => f.FieldId);
		}

		/// <summary>
		/// One parsed placeholder: a field id or a function with its parameter, plus the zero-based
		/// slot index into the record array.
		/// </summary>
		private class RequiredField
		{
			public RequiredField()
			{
				FieldId = -1;
			}

			public int FieldId { get; set; }

			public string Function { get; set; }

			public string Parameter { get; set; }

			public int RecordIndex { get; set; }
		}
	}
}
