/*
 * Imports semicolon-separated text files into CRM records and previews them. Import and ImportTest
 * both rely on Read, which loads all non-blank lines. Read resolves each header column to an info
 * area and field id through the session's database schema and turns each following line into a row
 * of cells positioned by column. Import creates one record per info area for each row through the
 * CRUD service, counts successes and refusals and notifies an optional handler per record.
 * ImportTest returns at most MaxRows parsed rows and whether the file ended within them. Matchup
 * and import of single business objects always throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Imports a text file into the CRM: the first line names the columns as "InfoAreaId.Field" (field name or id),
    /// separated by ';'; each further line is one record per info area named in the header, created with the
    /// line's values. A column whose field the data model lacks is an error of the cell and its row; a row with an
    /// error is not imported and is reported as refused (False). Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IImportService), Scope = "update/Session/CrmBase")]
    internal sealed class ImportService : IImportService
    {
        /// <summary>The error of a cell whose column names no field of the data model.</summary>
        public const int UnknownFieldError = -1;

        /// <summary>
        /// There is no quoting or escaping: every ';' in a line splits a cell.
        /// </summary>
        private const char Separator = ';';

        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public bool UseCatalogCodesForMatchup { get; set; }

        /// <summary>The date and time patterns of the current culture.</summary>
        public ImportFormats FormatDefinitions
        {
            get
            {
                DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
                // 'd' and 't' select the short date and short time patterns, returned with all the
                // current culture's variants.
                return new ImportFormats { DateFormat = format.GetAllDateTimePatterns('d'), TimeFormat = format.GetAllDateTimePatterns('t') };
            }
        }

        public RecordUid Matchup(IBusinessObject bo, IEnumerable<IBusinessObjectLink> links, bool readDeletedRecordsOnMatchup = false)
        {
            throw new NotSupportedException("Import matchup of single business objects is not available.");
        }

        public ImportResult Import(IBusinessObject bo, IEnumerable<IBusinessObjectLink> links, bool keepStationNumber = false, int? sourceStationNumber = null, bool readDeletedRecordsOnMatchup = false)
        {
            throw new NotSupportedException("Import of single business objects is not available.");
        }

        public ImportExportResults Import(ImportOptions options, bool cloneSession = false)
        {
            var crud = _services.Get<ICrudService>();
            // int.MaxValue lets Read take every data line.
            var rows = Read(options, int.MaxValue, out bool eof);
            int imported = 0, refused = 0;
            foreach (var row in rows)
            {
                // Cells are grouped by the info area of their column, keeping column order within
                // each group, so a header with two info areas yields two creations per row.
                foreach (var area in row.Cells.GroupBy(c => c.InfoAreaId))
                {
                    // Field ids are passed as invariant decimal text.
                    var fields = area.Select(c => (ICrudWriteField)new CrudWriteField { Field = c.FieldId.ToString(CultureInfo.InvariantCulture), Value = c.Value }).ToList();
                    // The && short-circuits, so a row with an error is counted as refused without
                    // calling Create. A Create whose result has no business object also counts as
                    // refused. Each info area of a row counts on its own.
                    bool created = row.Error == 0 && crud.Create(area.Key, fields, null).BusinessObject != null;
                    if (created) imported++; else refused++;
                    IInfoAreaSchema infoArea;
                    // The handler hears about a group only when its info area exists in the
                    // schema; groups for unknown info areas are still counted.
                    if (options.Handler != null && _services.Get<ICrmBaseSession>().DatabaseSchema.TryGetInfoArea(area.Key, out infoArea))
                    {
                        options.Handler(this, new ImportEventArgs
                        {
                            InfoAreaIndex = _services.Get<ICrmBaseSession>().DatabaseSchema.ToInfoAreaIndex(area.Key),
                            State = created ? ImportEventArgs.ImportAction.New : ImportEventArgs.ImportAction.False
                        });
                    }
                }
            }
            // Code is 0 only when nothing was refused. For example, 3 rows over 2 info areas with
            // one bad row give 4 imported, 2 refused and code 1.
            return new ImportExportResults
            {
                Code = refused == 0 ? 0 : 1,
                Summary = string.Format(CultureInfo.InvariantCulture, "{0} records imported, {1} refused.", imported, refused)
            };
        }

        public ImportTestResult ImportTest(ImportTestOptions options, bool cloneSession = false)
        {
            var rows = Read(options, options.MaxRows, out bool eof);
            return new ImportTestResult { EOF = eof, Rows = rows.ToArray() };
        }

        private List<ImportTestResultRow> Read(ImportOptions options, int maxRows, out bool eof)
        {
            // Blank and whitespace-only lines are dropped everywhere, so the first non-blank line
            // is the header and row numbers count only non-blank lines.
            string[] lines = File.ReadAllLines(options.FileName).Where(l => l.Trim().Length > 0).ToArray();
            if (lines.Length == 0)
            {
                throw new InvalidOperationException("Failed to import! The file has no header line.");
            }

            // Each header cell is resolved once; its position is the index used for the values of
            // every row.
            var columns = lines[0].Split(Separator).Select(ToColumn).ToArray();
            var rows = new List<ImportTestResultRow>();
            // Stops at maxRows rows; for example, 10 data lines with maxRows 5 give rows 1 to 5.
            for (int i = 1; i < lines.Length && rows.Count < maxRows; i++)
            {
                string[] values = lines[i].Split(Separator);
                // A line with fewer values than columns gets null for the missing cells; values
                // beyond the last column are ignored.
                var cells = columns.Select((column, index) => new ImportTestResultCell
                {
                    InfoAreaId = column.InfoAreaId,
                    FieldId = column.FieldId,
                    Error = column.FieldId < 0 ? UnknownFieldError : 0,
                    RawValue = index < values.Length ? values[index] : null,
                    Value = index < values.Length ? values[index].Trim() : null
                }).ToArray();
                // The row takes the unknown-field error if any of its cells has one. That happens
                // whenever a header column is unresolved, so such a header makes every row
                // refused.
                rows.Add(new ImportTestResultRow { No = i, Cells = cells, Error = cells.Any(c => c.Error != 0) ? UnknownFieldError : 0 });
            }
            // True when every data line was read. With 10 data lines, maxRows 5 gives false and
            // maxRows 10 or more gives true.
            eof = rows.Count == lines.Length - 1;
            return rows;
        }

        private ImportTestResultCell ToColumn(string header)
        {
            // Splits only at the first '.', so "FI.Name.X" has the field part "Name.X".
            string[] parts = header.Trim().Split(new[] { '.' }, 2);
            // Field id -1 means unresolved, and it stays so unless the info area exists and the
            // field is found.
            var column = new ImportTestResultCell { InfoAreaId = parts[0], FieldId = -1 };
            int fieldId;
            IInfoAreaSchema infoArea;
            // The field part is tried first as a field name, then as a numeric field id that must
            // exist in the info area.
            if (parts.Length == 2 && _services.Get<ICrmBaseSession>().DatabaseSchema.TryGetInfoArea(parts[0], out infoArea)
                && (infoArea.TryGetFieldId(parts[1], out fieldId)
                    || (int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out fieldId) && infoArea.TryGetField(fieldId, out _))))
            {
                column.FieldId = fieldId;
            }
            return column;
        }
    }
}
