/*
 * Decides whether menu items and info-area specifier strings pass the current user's rights and
 * configuration. The constructor takes the session, the configuration and an optional
 * supported-components service from the service locator, and it caches whether the user is a super
 * user. IsMenuItemToBeIncludedInMenu lets separators through, lets known components decide for
 * themselves, and checks query and analysis rights for four fixed item names. Every other item
 * goes to IsInfoAreaToBeIncluded, which evaluates semicolon-separated directives through the REP,
 * WEBCONFIG, APP and rights-parsing helpers.
 */
using System;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Security;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using IConfiguration = update.Configuration.Contracts.IConfiguration;
using ApplicationType = update.Crm.Core.Contracts.ApplicationType;

namespace update.Crm.Configuration
{
	public class MenuFilter
	{
		private readonly IConfiguration _config;
		private readonly bool _isSuperUser;
		private readonly ICrmBaseSession _session;
		private readonly ISupportedComponentsService _supportedComponents;

		public MenuFilter(IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			_session = services.Get<ICrmBaseSession>();
			_config = services.Get<IConfigurationSession>().Configuration;
			// Computed once here; a missing session or user counts as not a super user, and a
			// super user later passes every info-area check.
			_isSuperUser = _session != null && _session.User != null && _session.User.IsSuperUser;
			// TryGet allows this service to be absent, in which case the supported-components step
			// is skipped.
			_supportedComponents = services.TryGet<ISupportedComponentsService>();
		}

		/// <summary>
		/// Info area that stands in for the INFO, "." and ".." prefixes in directives; when null or
		/// empty, those directives impose no condition.
		/// </summary>
		public string AmbientInfoAreaId { get; set; }

		public bool IsMenuItemToBeIncludedInMenu(MenuItem menuItem)
		{
			if (menuItem == null)
			{
				throw new ArgumentNullException("menuItem");
			}

			if (menuItem.IsSeparator())
			{
				return true;
			}

			// A known info area is decided solely by the supported-components service, so the name
			// switch and rights checks below are not reached for it.
			if (_supportedComponents != null && string.IsNullOrEmpty(menuItem.InfoAreaId) == false &&
				_supportedComponents.IsKnown(menuItem.InfoAreaId) == true)
			{
				return _supportedComponents.IsSupported(menuItem.InfoAreaId);
			}

			switch (menuItem.Name)
			{
				case "ID_NET_QUERIES":
					// Query.Rights defaults to 0, which hides both query items unless the
					// parameter sets the relevant bits.
					var qr = (QueryRights) _config.GetParameterValue("Query.Rights", 0);
					// Any bit in WriteMask is enough here, while the format item below needs only
					// Read.
					return (qr & QueryRights.WriteMask) != 0;

				case "ID_NET_QUERY_FORMAT":
					var qr2 = (QueryRights) _config.GetParameterValue("Query.Rights", 0);
					return (qr2 & QueryRights.Read) != 0;

				case "ID_NET_MANAGESTATISTICS":
					// Analysis rights mirror the query case: managing needs a write bit, and
					// selecting needs Read.
					var ar = (AnalysisRights) _config.GetParameterValue("Analysis.Rights", 0);
					return (ar & AnalysisRights.WriteMask) != 0;

				case "ID_NET_SELECTANALYSIS":
					var ar2 = (AnalysisRights) _config.GetParameterValue("Analysis.Rights", 0);
					return (ar2 & AnalysisRights.Read) != 0;

				default:
					return IsInfoAreaToBeIncluded(menuItem.InfoAreaId);
			}
		}

		/// <summary>
		/// Every directive must pass, so the first failing one returns false, while an empty
		/// specifier or a super user passes outright. Example: "REP:4;FI:view,upd" passes only if
		/// the user's rep group is 4 and info area FI grants both View and Update.
		/// </summary>
		public bool IsInfoAreaToBeIncluded(string infoAreaSpecifier)
		{
			if (string.IsNullOrEmpty(infoAreaSpecifier) || _isSuperUser)
			{
				return true;
			}

			foreach (var specifier in infoAreaSpecifier.Split(";"))
			{
				// The literal "bSu" anywhere in the list hides the item for every user who is not
				// a super user.
				if (string.Compare(BUILT_IN_SU_RIGHTS, specifier, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return false;
				}

				// Entries starting with '+' or '-' are skipped and impose no condition.
				if (specifier.StartsWith("+", StringComparison.CurrentCulture))
				{
					continue;
				}

				if (specifier.StartsWith("-", StringComparison.CurrentCulture))
				{
					continue;
				}

				var pos = specifier.IndexOf(':');

				// pos > 0 requires a non-empty prefix; an entry starting with ':' falls to the
				// plain info-area branch with the colon kept in the id.
				if (pos > 0)
				{
					var rightsSpec = specifier.Substring(pos + 1);
					var prefix = specifier.Substring(0, pos);

					if (string.Compare(RIGHTS_DIRECTIVE_REP_PREFIX, prefix, StringComparison.OrdinalIgnoreCase) == 0)
					{
						if (IsRepToBeIncluded(rightsSpec) == false)
						{
							return false;
						}
					}
					else if (string.Compare(RIGHTS_DIRECTIVE_WEBCONFIG_PREFIX, prefix, StringComparison.OrdinalIgnoreCase) == 0)
					{
						if (IsWebConfigToBeIncluded(rightsSpec) == false)
						{
							return false;
						}
					}
					else if (string.Compare(RIGHTS_DIRECTIVE_APPLICATION_PREFIX, prefix, StringComparison.OrdinalIgnoreCase) == 0)
					{
						if (IsApplicationToBeIncluded(rightsSpec) == false)
						{
							return false;
						}
					}
					else
					{
						// INFO is matched case-insensitively, but "." and ".." are matched
						// ordinally; all three are replaced by the ambient info area.
						if (string.Compare(RIGHTS_DIRECTIVE_INFOAREA_PREFIX, prefix, StringComparison.OrdinalIgnoreCase) == 0 ||
							string.Compare(RIGHTS_DIRECTIVE_INFOAREA_CURRENT_PREFIX, prefix, StringComparison.Ordinal) == 0 ||
							string.Compare(RIGHTS_DIRECTIVE_INFOAREA_CURRENT_OBJECT_PREFIX, prefix, StringComparison.Ordinal) == 0)
						{
							prefix = (string.IsNullOrEmpty(AmbientInfoAreaId) == false ? AmbientInfoAreaId : null);
						}

						if (prefix != null)
						{
							// An info area the schema doesn't know imposes no condition, so the
							// entry passes.
							if (_session.DatabaseSchema.TryGetInfoArea(prefix, out var infoArea))
							{
								var rights = infoArea.Rights;
								var requiredRights = ParseRights(rightsSpec);

								// All required flags must be granted; with empty rights text
								// ParseRights returns None, and the check always passes.
								if ((rights & requiredRights) != requiredRights)
								{
									return false;
								}
							}
						}
					}
				}
				else
				{
					// Simple info area specifier (example: I1;I2;I3) contains no prefix and no right specifiers.

					var infoAreaId = specifier;

					// A bare "INFO" entry is skipped; any other known info area needs the View
					// right.
					if (string.Compare(RIGHTS_DIRECTIVE_INFOAREA_PREFIX, infoAreaId, StringComparison.OrdinalIgnoreCase) != 0 &&
						_session.DatabaseSchema.TryGetInfoArea(infoAreaId, out var infoArea))
					{
						var rights = infoArea.Rights;

						if ((rights & RightsFlags.View) == 0)
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Passes when any comma-separated number equals the user's rep group id; entries that
		/// don't parse become -1 and never match. Example: "3,x,7" passes for rep group 7 and fails
		/// for rep group 5.
		/// </summary>
		private bool IsRepToBeIncluded(string repsText)
		{
			if (string.IsNullOrEmpty(repsText))
			{
				return true;
			}

			var userRepGroupId = _session.User.RepGroupId;

			foreach (var repText in repsText.Split(','))
			{
				var rep = repText.TryParseInt32(-1);

				if (rep >= 0 && rep == userRepGroupId)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Passes when any comma-separated entry is satisfied. "Key=Value" matches if the
		/// configuration value equals Value or, read as a comma list, contains it, so "1,2"
		/// satisfies "Key=2". A bare "Key" matches any value other than null, empty or "0".
		/// </summary>
		private bool IsWebConfigToBeIncluded(string webConfigText)
		{
			if (string.IsNullOrEmpty(webConfigText))
			{
				return true;
			}

			foreach (var configEntryText in webConfigText.Split(','))
			{
				var configEntryParts = configEntryText.Split('=');
				var configId = configEntryParts[0];
				var expectedValue = (configEntryParts.Length > 1 ? configEntryParts[1] : null);
				var value = _config[configId];

				if (expectedValue != null)
				{
					if (value == expectedValue)
					{
						return true;
					}

					var values = (value ?? string.Empty).Split(',');

					if (values.Length > 1 && Array.IndexOf(values, expectedValue) > -1)
					{
						return true;
					}
				}
				else
				{
					if (string.IsNullOrEmpty(value) == false &&
						string.Compare(value, "0", StringComparison.Ordinal) != 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Enum.Parse is case-sensitive and throws for a name that is not an ApplicationType
		/// member; a parsed value passes when Permission.TryDemand grants it.
		/// </summary>
		private static bool IsApplicationToBeIncluded(string applicationType)
		{
			return Permission.TryDemand((ApplicationType) Enum.Parse(typeof (ApplicationType), applicationType));
		}

		/// <summary>
		/// Unknown words are ignored, so "view,foo" yields just View, and "upd" and "del" are
		/// accepted as short forms.
		/// </summary>
		private static RightsFlags ParseRights(string rightsText)
		{
			if (string.IsNullOrEmpty(rightsText))
			{
				return RightsFlags.None;
			}

			var rights = RightsFlags.None;

			foreach (var rightPart in rightsText.Split(','))
			{
				if (string.Compare(RIGHTS_TEXT_NEW, rightPart, StringComparison.OrdinalIgnoreCase) == 0)
				{
					rights |= RightsFlags.New;
				}
				else if (string.Compare(RIGHTS_TEXT_UPDATE, rightPart, StringComparison.OrdinalIgnoreCase) == 0 ||
				         string.Compare(RIGHTS_TEXT_UPDATE_ALT, rightPart, StringComparison.OrdinalIgnoreCase) == 0)
				{
					rights |= RightsFlags.Update;
				}
				else if (string.Compare(RIGHTS_TEXT_VIEW, rightPart, StringComparison.OrdinalIgnoreCase) == 0)
				{
					rights |= RightsFlags.View;
				}
				else if (string.Compare(RIGHTS_TEXT_DELETE, rightPart, StringComparison.OrdinalIgnoreCase) == 0 ||
				         string.Compare(RIGHTS_TEXT_DELETE_ALT, rightPart, StringComparison.OrdinalIgnoreCase) == 0)
				{
					rights |= RightsFlags.Delete;
				}
			}

			return rights;
		}

		private const string BUILT_IN_SU_RIGHTS = "bSu";
		private const string RIGHTS_DIRECTIVE_REP_PREFIX = "REP";
		private const string RIGHTS_DIRECTIVE_WEBCONFIG_PREFIX = "WEBCONFIG";
		private const string RIGHTS_DIRECTIVE_APPLICATION_PREFIX = "APP";
		private const string RIGHTS_DIRECTIVE_INFOAREA_PREFIX = "INFO";
		private const string RIGHTS_DIRECTIVE_INFOAREA_CURRENT_PREFIX = "..";
		private const string RIGHTS_DIRECTIVE_INFOAREA_CURRENT_OBJECT_PREFIX = ".";
		private const string RIGHTS_TEXT_NEW = "new";
		private const string RIGHTS_TEXT_UPDATE = "update";
		private const string RIGHTS_TEXT_UPDATE_ALT = "upd";
		private const string RIGHTS_TEXT_VIEW = "view";
		private const string RIGHTS_TEXT_DELETE = "delete";
		private const string RIGHTS_TEXT_DELETE_ALT = "del";
	}
}
