using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Models;
using update.Crm.Links;
using update.Crm.Schema;

namespace update.Mobile.Lib
{
	internal static class BusinessObjects
	{
		/// <summary>
		/// Resolves catalog codes and rep ids to display text. An empty value is returned as it is,
		/// and an unresolvable code or id gives null.
		/// </summary>
		public static string GetDisplayValue(this IBusinessObject businessObject, int fieldId)
		{
			if (businessObject == null)
			{
				return null;
			}

			// Note: businessObject.GetDisplayValue(fieldId) would serve us almost one-to-one, but lookups
			// to rep tables will return the rep UID, as we're not set any special options to resolve them,
			// so we're doing this manually.

			var value = businessObject.Get(fieldId);

			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			var fieldSchema = businessObject.InfoArea.Schema[fieldId];

			if (businessObject.CatalogValueEncoding == CatalogValueEncoding.Code && fieldSchema.IsCatalog())
			{
				// With code encoding a catalog field holds a numeric code. A non-numeric value
				// throws a FormatException.
				var code = Int32.Parse(value);
				// The raw code is cleared so that a code with no catalog entry gives null rather
				// than the number.
				value = null;

				var cache = MobileContext.Current.GetCatalogValuesCache();
				var catalogValues = cache.GetValues(businessObject, fieldId);

				if (catalogValues != null && catalogValues.TryFromCode(code, out var catalogValue))
				{
					value = catalogValue.DisplayText;
				}
			}
			else if (fieldSchema.IsParticipantsField())
			{
				// "Pluralsach" field has no web bindings/is not supported on web either, it seems.
				// But "participants" are recognized by GetDisplayValue below.
			}
			else if (fieldSchema.IsRepField())
			{
				// A rep field holds the numeric rep id, which is turned into the rep's name.
				var code = Int32.Parse(value);
				var repSchemaProvider = businessObject.Session.Services.Get<IRepsService>();
				var repDescriptor = repSchemaProvider.Read(code);

				if (repDescriptor != null)
				{
					value = repDescriptor.Name;
				}
				else
				{
					value = null;
				}
			}

			return value;
		}

		/// <summary>
		/// Returns a dictionary of business objects by infoareaid where required fields will be read subsequently.
		/// </summary>
		public static Dictionary<string, IBusinessObject> ReadRequiredFields(this IEnumerable<FieldInfo> fields, IBusinessObject businessObject)
		{
			// "Root" is the alias for the record itself. Each other alias maps to the linked
			// record for its info area, and that lookup is made only once per alias.
			var bos = new Dictionary<string, IBusinessObject>
				{
					{ "Root", businessObject }
				};

			ReadRequiredFields(fields, f =>
			{
				if (!bos.TryGetValue(f.Alias, out var localBo))
				{
					// Can be null when nothing is linked. The null is cached too, so the fields
					// with that alias are skipped.
					localBo = businessObject.GetLinkedBusinessObject(LinkTools.FormatLinkName(f.InfoAreaId));
					bos[f.Alias] = localBo;
				}

				return localBo;
			});

			return bos;
		}

		/// <summary>
		/// Traverses the given fields and attempts to read all specified fields from the corresponding businessobject in an efficient way. The businessObjectProvider is used to locate the correct businessobject.
		/// </summary>
		/// <param name="fields">Fields to read</param>
		/// <param name="businessObjectProvider">Used to locate businessobject for field.</param>
		public static void ReadRequiredFields(this IEnumerable<FieldInfo> fields, Func<FieldInfo, IBusinessObject> businessObjectProvider)
		{
			// Missing fields are grouped by record uid so that each record is read only once, with
			// all of its missing fields.
			var toRead = new Dictionary<RecordUid, Tuple<IBusinessObject, List<int>>>();

			Action<IBusinessObject, int> addFieldToRead = (bo, fieldId) =>
				{
					Tuple<IBusinessObject, List<int>> value;
					if (toRead.TryGetValue(bo.Uid, out value))
					{
						// we already tried to read this record, so we will include the field again (even if it's already set, as it wasn't set when we last read it)
						value.Item2.Add(fieldId);
					}
					else
					{
						value = new Tuple<IBusinessObject, List<int>>(bo, new List<int>());
						value.Item2.Add(fieldId);
						toRead.Add(bo.Uid, value);
					}
				};

			foreach (var f in fields)
			{
				if (f == null)
				{
					continue;
				}

				if ((f.Attributes ?? emptyFieldAttributes).Any(a => a.AttributeId == FieldAttributeId.VirtualParticipants))
				{
					// can't read virtual fields
					continue;
				}

				// we can still access fields that are contained in the base infoarea, so let's get the proper base bo first
				var localBo = businessObjectProvider(f);

				if (localBo == null)
				{
					// the local infoArea is not tied to the root record of the expand (e.g. card files have no ticket)
					continue;
				}

				int fieldId;

				// Only fields of the record's own info area, or of its base info area, can be read
				// from it.
				if (localBo.Uid.IsValid && localBo.Uid.InfoAreaId.EqualsInfoAreaIdOrBase(f.InfoAreaId))
				{
					// at this point, the record is tied to the expand path
					fieldId = f.FieldId;
				}
				else
				{
					// the record is not tied to the expand path
					continue;
				}

				// Fields that are already set are not read again.
				if (!localBo.IsSet(fieldId))
				{
					addFieldToRead(localBo, fieldId);
				}
			}

			// Reading comes after the whole loop, so each record gets a single Read call.
			foreach (var tuple in toRead.Values)
			{
				tuple.Item1.Read(tuple.Item2);
			}
		}

		private static readonly FieldAttribute[] emptyFieldAttributes = new FieldAttribute[0];

		/// <summary>
		/// Gets the default menu action for a business object.
		/// </summary>
		/// <param name="services">The service container.</param>
		/// <param name="infoAreaId">The infoarea id.</param>
		/// <returns>Null if there is no default menu action stored; a <see cref="UrlAction"/> otherwise.</returns>
		/// <remarks>Returns null if the default action is undefined or if the configured action has no URL.</remarks>
		[CanBeNull]
		public static UrlAction GetDefaultSelectAction(this IServiceLocator services, string infoAreaId)
		{
			var unitFactory = services.Get<IUnitFactory>();
			// The expand's default menu action is tried first. If it is missing or has no action,
			// "SHOWRECORD" is used, and null comes back only if that one fails too.
			return LoadAction(unitFactory, GetExpandDefaultAction(unitFactory, infoAreaId)) ?? LoadAction(unitFactory, "SHOWRECORD");
		}

		/// <summary>
		/// Gets the default menu action for a business object.
		/// </summary>
		/// <param name="services">The service container.</param>
		/// <param name="uid">The record uid.</param>
		/// <returns>Null if there is no default menu action stored; a <see cref="UrlAction"/> otherwise.</returns>
		/// <remarks>Returns null if the default action is undefined or if the configured action has no URL.</remarks>
		[CanBeNull]
		public static UrlAction GetDefaultSelectAction(this IServiceLocator services, RecordUid uid)
		{
			// The uid is placed in the action scope while the action is resolved and is taken out
			// again when the scope is disposed.
			using (var actionScope = ActionScope.Enter())
			{
				actionScope.Set("uid", uid);
				return GetDefaultSelectAction(services, uid.InfoAreaId);
			}
		}

		/// <summary>
		/// Copies the field values of the named record template onto the record. An empty template
		/// name does nothing, and a null copyUid becomes RecordUid.Invalid.
		/// </summary>
		public static void ApplyRecordTemplate(this IBusinessObject businessObject, string templateName, RecordUid? copyUid,
			string copyFieldGroupName)
		{
			if (businessObject == null)
			{
				throw new ArgumentNullException(nameof(businessObject));
			}

			if (string.IsNullOrEmpty(templateName))
			{
				return;
			}

			var services = businessObject.Session.Services;

			var parameters = Parameters.Create(services, copyUid ?? RecordUid.Invalid, copyFieldGroupName);

			var recordTemplate = new RecordTemplateBuilder(services)
			{
				Filter = services.Get<IUnitFactory>().GetFilter(templateName),
				Parameters = parameters,
				SkipChildren = true // Applying child templates is deprecated
			}.Execute();

			if (recordTemplate == null)
			{
				return;
			}

			// Template values overwrite whatever the record already holds for those fields.
			foreach (var field in recordTemplate.Fields)
			{
				businessObject.SetObject(field.Field.FieldId, field.Value);
			}
		}

		[CanBeNull]
		private static UrlAction LoadAction(IUnitFactory unitFactory, string menuAction)
		{
			var menuItem = unitFactory.GetMenuItem(menuAction);
			return menuItem != null && menuItem.Action != null ? menuItem.Action.ToUrlAction() : null;
		}

		[CanBeNull]
		private static string GetExpandDefaultAction(IUnitFactory unitFactory, string expandName)
		{
			var expand = unitFactory.GetExpand(expandName);
			return expand == null ? null : expand.DefaultMenuAction;
		}
	}
}
