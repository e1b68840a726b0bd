/*
 * Builds form fields for catalog fields. The editor receives a CatalogField that holds the current
 * value uid, the stored text and a selectable item list. For a dependent catalog, it also names
 * the parent catalog field it follows. Display shows the stored text, and the hidden field carries
 * the current catalog value uid as text.
 */
using System.Collections.Generic;
using System.Linq;

using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Mobile.Extensions;
using update.Mobile.Models;
using update.Mobile.Models.Fields;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Services.Factories.Fields
{
	internal class CatalogFieldFactory : IFieldFactory
	{
		public bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return descriptor.Field.IsCatalog();
		}

		public object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return descriptor.BusinessObject.GetCatalogValueUid(descriptor.Field.FieldId);
		}

		public Field CreateEditor(IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked = false)
		{
			int fieldId = descriptor.Field.FieldId;
			CatalogValueUid catalogValueUid = descriptor.BusinessObject.GetCatalogValueUid(fieldId);

			var catalogValueCollection = descriptor.BusinessObject.GetCatalogValues(fieldId);
			// Locked catalog values are dropped unless one is the record's current value, so an
			// existing selection stays in the list while other locked values are not offered.
			List<CatalogFieldValue> catalogItems =
				catalogValueCollection.Select(v => new {v, valueUid = CatalogValueUid.From(v)})
					.Where(a => !a.v.IsLocked || a.valueUid == catalogValueUid)
					.Select(a => new CatalogFieldValue
					{
						Uid = CatalogValueUid.From(a.v),
						Text = a.v.DisplayText
					}).ToList();

			// Catalogs that are not fixed get a blank entry, with a uid built from 0, at the head
			// of the list.
			if (!catalogValueCollection.Catalog.Fixed)
			{
				catalogItems.Insert(0, new CatalogFieldValue
				{
					Uid = CatalogValueUid.From(0),
					Text = string.Empty
				});
			}

			// For a dependent catalog, the parent catalog field is looked up under the same alias.
			// DependsOn stays null when the field has no parent or the parent is not found in the
			// context.
			FieldDescriptor dependsOn = null;
			if (descriptor.Field.HasParentCatalog())
			{
				var parentFieldId = descriptor.Field.CatalogParentFieldId;
				dependsOn = context.GetFieldOrDefault(descriptor.FieldInfo.Alias, parentFieldId);
			}

			// The items action carries this catalog's uid to the fields/catalogitems action.
			var action = new CatalogItemsOptions {Catalog = CatalogUid.From(catalogValueCollection.Catalog)};
			var field = new CatalogField
			{
				Uid = catalogValueUid,
				Text = descriptor.Value,
				Items = catalogItems,
				ItemsAction = action.ToAction("fields/catalogitems"),
				DependsOn = dependsOn?.Name
			};
			return FieldsFactory.CreateField(field, !descriptor.IsSet || !isNewMode, descriptor, FieldTemplateNames.CatalogField, isLinked: isLinked);
		}

		public Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false)
		{
			return FieldsFactory.CreateField(descriptor.Value, descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
		}

		public Field CreateHidden(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return FieldsFactory.CreateField(CreateEditorValue(context, descriptor).ToString(), descriptor, FieldTemplateNames.HiddenField);
		}
	}
}
