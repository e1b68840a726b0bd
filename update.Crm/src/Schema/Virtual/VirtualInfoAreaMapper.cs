/*
 * Decides which virtual info area a row of a base info area belongs to. For each virtual info
 * area, an InfoAreaMapper precomputes, per ident field, the column position in the output field
 * list and the expected value in the requested catalog encoding. MatchVirtualInfoArea returns the
 * first virtual info area whose expected values all equal the row's values, or null if none
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Schema.Virtual
{
    internal class VirtualInfoAreaMapper
    {
        private readonly IList<InfoAreaMapper> _infoAreas;

        public VirtualInfoAreaMapper(BaseInfoArea baseInfoArea, IEnumerable<int> fieldIds, CatalogValueEncoding catalogValueEncoding, IServiceLocator services)
        {
            // Only BaseText, Numeric and Text encodings are supported; any other throws
            // NotSupportedException.
            var catalogValueType = ToCatalogValueType(catalogValueEncoding);
            _infoAreas = new List<InfoAreaMapper>();
            // The order follows BaseInfoArea.VirtualInfoAreas, which is sorted by id, so a row
            // matching several areas goes to the lowest id.
            foreach (var videVirtualInfoArea in baseInfoArea.VirtualInfoAreas)
            {
                _infoAreas.Add(new InfoAreaMapper(videVirtualInfoArea, fieldIds, catalogValueType, services));
            }
        }

        /// <summary>
        /// fieldValues must be laid out in the same order as the fieldIds given to the constructor.
        /// </summary>
        public VirtualInfoArea MatchVirtualInfoArea(IList<string> fieldValues)
        {
            return
                _infoAreas.Where(infoArea => infoArea.Match(fieldValues))
                          .Select(infoArea => infoArea.VirtualInfoArea)
                          .FirstOrDefault();
        }

        private static CatalogValueType ToCatalogValueType(CatalogValueEncoding catalogValueEncoding)
        {
            switch (catalogValueEncoding)
            {
                case CatalogValueEncoding.BaseText:
                    return CatalogValueType.BaseText;
                case CatalogValueEncoding.Numeric:
                    return CatalogValueType.Numeric;
                case CatalogValueEncoding.Text:
                    return CatalogValueType.Text;
                default:
                    throw new NotSupportedException();
            }
        }

        private class InfoAreaMapper
        {
            /// <summary>
            /// Each entry pairs a column position in the row with the expected string value for
            /// that column.
            /// </summary>
            private readonly KeyValuePair<int, string>[] _mapping;
            private readonly VirtualInfoArea _virtualInfoArea;

            public InfoAreaMapper(VirtualInfoArea virtualInfoArea, IEnumerable<int> fieldIds, CatalogValueType catalogValueType, IServiceLocator services)
            {
                _virtualInfoArea = virtualInfoArea;
                _mapping = new KeyValuePair<int, string>[virtualInfoArea.IdentFields.Count];
                int i = 0;
                foreach (IdentField field in virtualInfoArea.IdentFields)
                {
                    int fid = field.FieldId;
                    // Locates the ident field among the output fields; for example, with fieldIds
                    // [2, 5, 7], field 5 gets position 1.
                    int fieldIndex = fieldIds.IndexOf(fieldId => fieldId == fid);

                    // A missing ident field would make matching impossible, so mapping
                    // construction fails outright.
                    if (fieldIndex < 0)
                    {
                        throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                                                                       "Cannot create mapping for virtual infoarea '{0}'. Missing field #{1} in output fields.",
                                                                       InfoAreaId, field.FieldId));
                    }
                    // For fixed-catalog fields this depends on Init having run on them.
                    var value = field.GetValue(services, catalogValueType);
                    _mapping[i++] = new KeyValuePair<int, string>(fieldIndex, value);
                }
            }

            public string InfoAreaId
            {
                get { return _virtualInfoArea.InfoAreaId; }
            }

            public VirtualInfoArea VirtualInfoArea
            {
                get { return _virtualInfoArea; }
            }

            public bool Match(IList<string> fieldValues)
            {
                // String equality is ordinal. A virtual area with no ident fields has an empty
                // mapping and therefore matches every row.
                return _mapping.All(m => fieldValues[m.Key] == m.Value);
            }
        }
    }
}
