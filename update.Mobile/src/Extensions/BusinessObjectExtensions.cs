/*
 * Extension methods that turn a catalog field of a business object into a code-based
 * CatalogValueUid, and convert a business object's catalog encoding from Id to Code.
 * GetCatalogValueUid accepts only Code-encoded objects. WithCatalogValueEncoding can produce such
 * an object by cloning the original and re-reading its catalog fields.
 */
using System;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib;

namespace update.Mobile.Extensions
{
	internal static class BusinessObjectExtensions
	{
		/// <summary>
		/// Throws ArgumentException for a non-catalog field or an object not encoded as Code.
		/// Otherwise it pairs the field's integer with the parent field's integer when the catalog
		/// is dependent.
		/// </summary>
		public static CatalogValueUid GetCatalogValueUid(this IBusinessObject bo, int fieldId)
		{
			var field = bo.InfoArea.Schema[fieldId];

			if (!field.IsCatalog())
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get catalog value uid for non-catalog field {0}.{1}.", bo.InfoArea, fieldId), "fieldId");

			if (bo.CatalogValueEncoding != CatalogValueEncoding.Code)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get catalog value uid for a business object with catalog value encoding set to '{0}'", bo.CatalogValueEncoding));

			// -1 means no parent, the same marker CatalogValueUid uses. For example, a field
			// without a parent catalog holding 5 yields code 5 and parent -1.
			var parentCode = -1;
			if (field.HasParentCatalog())
			{
				var parentFieldId = field.CatalogParentFieldId;
				parentCode = bo.GetInt32(parentFieldId);
			}

			return new CatalogValueUid(bo.GetInt32(fieldId), parentCode);
		}

        /// <summary>
        /// Returns null for null and the same instance when the encoding already matches. Only Id
        /// to Code is supported; any other pair throws NotSupportedException.
        /// </summary>
        public static IBusinessObject WithCatalogValueEncoding(this IBusinessObject bo, CatalogValueEncoding encoding)
		{
			if (bo == null)
				return null;

			var boEncoding = bo.CatalogValueEncoding;
			if (boEncoding == encoding)
				return bo;

			if (boEncoding == CatalogValueEncoding.Id && encoding == CatalogValueEncoding.Code)
			{
				// Works on a clone so the caller's object keeps its encoding. The new encoding is
				// set before Read so that catalog fields are re-read under it.
				bo = (IBusinessObject) bo.Clone();
				bo.CatalogValueEncoding = encoding;
				var schema = bo.InfoArea.Schema;
				var catalogFields = bo.FieldIds.Where(f => schema[f].IsCatalog()).ToList();
				// Skips the read when the object holds no catalog fields.
				if (catalogFields.Count > 0)
				{
					bo.Read(catalogFields);
				}
			}
			else
			{
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Converting catalog fields from encoding '{0}' to '{1}' is not supported!", boEncoding, encoding));
			}

			return bo;
		}
	}
}
