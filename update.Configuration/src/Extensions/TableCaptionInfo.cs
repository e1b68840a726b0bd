/*
 * Wraps a TableCaption and groups its fields by the pair of info area id and link id. InfoAreas
 * builds that grouping on its first read and caches it. Each group filters the caption's field
 * list lazily, so it reflects the fields present when it is enumerated.
 */
#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using update.Configuration.Contracts;

#endregion

namespace update.Configuration.Extensions
{
    public class TableCaptionInfo
    {
        private IList<TableCaptionInfoArea> _infoAreas;

        /// <summary>
        /// A null caption is rejected here so that Fields and InfoAreas can read TableCaption
        /// without checking it.
        /// </summary>
        internal TableCaptionInfo(TableCaption caption)
        {
            if (caption == null)
                throw new ArgumentNullException("caption");
            TableCaption = caption;
        }

        /// <summary>
        /// Yields nothing, rather than returning null, when the caption has no field array.
        /// </summary>
        public IEnumerable<TableCaptionField> Fields
        {
            get
            {
                if (TableCaption.Fields != null)
                {
                    foreach (var @field in TableCaption.Fields)
                    {
                        yield return @field;
                    }
                }
            }
        }

        public IEnumerable<TableCaptionInfoArea> InfoAreas
        {
            get
            {
                // The list is built only on the first read, and later reads return the same list
                // even if the caption's fields change.
                if (_infoAreas == null)
                {
                    _infoAreas = new List<TableCaptionInfoArea>();
                    var dict = new Dictionary<string, TableCaptionInfoArea>();
                    if (TableCaption.Fields != null)
                    {
                        foreach (var tableCaptionField in TableCaption.Fields)
                        {
                            // The key joins both ids, so info area "FI" with link 0 gives "FI_0".
                            // The dictionary keeps one area per key, in order of first appearance.
                            var key = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", tableCaptionField.InfoAreaId, tableCaptionField.LinkId);
                            if (dict.ContainsKey(key) == false)
                            {
                                // Passes the Fields iterator rather than the array, so the area's
                                // filter runs against TableCaption.Fields each time it is
                                // enumerated.
                                var infoArea = new TableCaptionInfoArea(tableCaptionField.InfoAreaId, tableCaptionField.LinkId, Fields);
                                _infoAreas.Add(infoArea);
                                dict.Add(key, infoArea);
                            }
                        }
                    }
                }
                return _infoAreas;
            }
        }

        public TableCaption TableCaption { get; private set; }
    }

    public class TableCaptionInfoArea
    {
        private readonly IEnumerable<TableCaptionField> _fields;

        internal TableCaptionInfoArea(string infoAreaId, int linkId, IEnumerable<TableCaptionField> fields)
        {
            InfoAreaId = infoAreaId;
            LinkId = linkId;
            // With no field source, _fields stays null and Fields returns null instead of an empty
            // sequence.
            if (fields == null)
                return;
            // This is a deferred LINQ query, so matching happens on each enumeration and not here.
            _fields = from fld in fields
                      where fld.InfoAreaId == infoAreaId && fld.LinkId == linkId
                      select fld;
        }

        public IEnumerable<TableCaptionField> Fields
        {
            get
            {
                return _fields;
            }
        }

        public string InfoAreaId { get; private set; }

        public int LinkId { get; private set; }
    }
}
