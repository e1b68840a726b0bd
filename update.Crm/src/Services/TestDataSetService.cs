/*
 * Reads a semicolon-separated test data text into a TestDataSet, writes its rows to the database
 * info area by info area, and can later undo or re-read that work. The Loader turns text, include
 * files and blob paths into info areas with columns and records. CreateRecords feeds each info
 * area to a single Processor, which builds one RecordProcessor per row over a shared
 * InfoAreaProcessor and then creates, reads or updates the record. Record keys go into a
 * dictionary that the Processor shares across all info areas, so later rows can link to or copy
 * from earlier ones. Uids of created records are collected into a base64 undo token that
 * UndoCreateRecords deletes in reverse order, and ReloadRecords copies current database values
 * back into the records.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Tests;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Formats;
using update.Crm.Lib;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Parse;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services {
	[Export(typeof(ITestDataSetService), Scope = "update/Session/CrmBase")]
	class TestDataSetService : ITestDataSetService {
		#region Types
		#region FieldValueSetter
		/// <summary>
		/// Signature for per-column value writers; CreateRecordProcessor looks one up in
		/// _fieldValueMappers by "InfoAreaId.Column" and falls back to NopFieldValueMapper; the
		/// Processor is passed so a writer can resolve record keys through GetLinked.
		/// </summary>
		private delegate void FieldValueSetter(
			IBusinessObject bo, string fieldName, int fieldId, string fieldValue, Processor processor);
		#endregion
		#region InfoAreaProcessor
		/// <summary>
		/// Per-info-area state shared by every RecordProcessor of that info area, so the info area
		/// service and column-to-field-id mapping are resolved once rather than per row.
		/// </summary>
		private class InfoAreaProcessor {
			public InfoAreaProcessor(IServiceLocator services, TestDataSetInfoArea infoArea) {
				InfoAreaId = infoArea.InfoAreaId;
				var infoAreaService = services.GetInfoAreaService(InfoAreaId);
				InfoAreaService = infoAreaService;
				Columns = infoArea.Columns;
				// Columns ending in '#' ('#', Blob#, Query#, Update# and link columns) are control
				// columns with no field, so they get no field id; ToDictionary throws if a field
				// column name appears twice.
				FieldIdsByColumn = Columns.Where(c => !c.EndsWith("#", StringComparison.CurrentCulture)).ToDictionary(c => c, infoAreaService.ToFieldId);
			}

			public IInfoAreaService InfoAreaService { get; private set; }
			public IDictionary<string, int> FieldIdsByColumn { get; private set; }
			public string InfoAreaId { get; private set; }
			public string[] Columns { get; private set; }
		}
		#endregion
		#region RecordProcessor
		/// <summary>
		/// Per-row state: BusinessObject collects the row's field values, and Links, Blob, Query
		/// and Update are filled from the control columns while CreateRecordProcessor walks the
		/// row.
		/// </summary>
		private class RecordProcessor {
			private readonly InfoAreaProcessor _infoArea;

			public RecordProcessor([NotNull] InfoAreaProcessor infoArea, TestDataSetRecord record) {
				if (infoArea == null) throw new ArgumentNullException("infoArea");
				_infoArea = infoArea;
				Record = record;
				BusinessObject = new BusinessObject(infoArea.InfoAreaService);
				Links = new List<IBusinessObjectLink>();
			}

			public IDictionary<string, int> FieldIdsByColumn { get { return _infoArea.FieldIdsByColumn; } }
			public IEnumerable<string> Columns { get { return _infoArea.Columns; } }
			public string InfoAreaId { get { return _infoArea.InfoAreaId; } }

			public TestDataSetRecord Record { get; private set; }
			/// <summary>
			/// Settable because ReadRecord and UpdateRecord replace the value template with the
			/// object found in the database.
			/// </summary>
			public IBusinessObject BusinessObject { get; set; }
			public IList<IBusinessObjectLink> Links { get; private set; }
			public string Blob { get; set; }
			/// <summary>
			/// Null means the row creates a record; any non-null value, including empty, makes it a
			/// read unless Update is also set.
			/// </summary>
			public string Query { get; set; }
			public Boolean Update { get; set; }
		}
		#endregion
		#region Processor
		/// <summary>
		/// Runs every info area of one CreateRecords call; the record-key dictionary lets rows
		/// refer to records created or read earlier, and CreatedUids is drained by the caller after
		/// each commit.
		/// </summary>
		private class Processor {
			private readonly IServiceLocator _services;

			public Processor(IServiceLocator services) {
				_services = services;
				CreatedUids = new List<RecordUid>();
			}

			public IList<RecordUid> CreatedUids { get; private set; }
			/// <summary>
			/// Must be assigned before Execute, because CreateRecord, ReadRecord, UpdateRecord and
			/// GetLinked use it without a null check.
			/// </summary>
			public IDictionary<string, IBusinessObject> BusinessObjects { get; set; }
			//Dictionary<(dataset key, bo)>

			public void Execute(TestDataSetInfoArea infoArea) {
				var infoAreaProcessor = new InfoAreaProcessor(_services, infoArea);
				// Select is lazy, so each row is parsed and executed before the next is parsed; a
				// row can therefore use the key of an earlier row of the same info area.
				foreach (var processor in infoArea.Records.Select(record => CreateRecordProcessor(infoAreaProcessor, record)))
					Execute(processor);
			}

			/// <summary>
			/// Walks columns and values side by side: with 3 columns and 2 values the loop breaks
			/// before the third column, and values beyond the last column are never read.
			/// </summary>
			private RecordProcessor CreateRecordProcessor(InfoAreaProcessor infoArea, TestDataSetRecord record) {
				var processor = new RecordProcessor(infoArea, record);
				var values = processor.Record.Values;
				var columns = processor.Columns;
				var infoAreaId = processor.InfoAreaId;
				var isFormatRecord = infoAreaId == "FT";
				var bo = processor.BusinessObject;
				var valueIndex = -1;
				foreach (var column in columns) {
					if (valueIndex + 1 >= values.Length) break;
					var value = values[++valueIndex];

					switch (column) {
						case "#":
							// key
							break;
						case "Blob#":
							processor.Blob = value;
							break;
						case "Query#":
							// A '<null>' cell still marks the row as a read; the filter then
							// consists only of the row's field values.
							processor.Query = value ?? string.Empty;
							break;
						case "Update#":
							// The value may stay null here; QueryRecord rejects an update that has
							// neither filter text nor links.
							processor.Query = value;
							processor.Update = true;
							break;
						default:
							if (isFormatRecord) throw new NotSupportedException("Format records only supports column 'Blob#' containing the XML representation of the format!");
							// Any column ending in '#' other than the known ones is a link, named
							// like "XX#" (depth -1) or "XX:2#", where the part after the last ':'
							// minus the trailing '#' gives depth 2; a non-numeric depth makes
							// Int32.Parse throw.
							if (column.EndsWith("#", StringComparison.CurrentCulture)) {
								var link = column.Split(new[] { ':' });
								var linkDepth = -1;
								if (link.Length > 1) {
									var linkString = link.Last();
									linkDepth = Int32.Parse(linkString.Substring(0, linkString.Length - 1), CultureInfo.CurrentCulture);
								}
								// Not lenient: an unknown key throws, while a null or empty cell
								// returns null and adds no link.
								var linkedBo = GetLinked(value, false);
								if (linkedBo != null)
									processor.Links.Add(linkedBo.Uid.AsLink(linkDepth));
							}
							else {
								// A cell like "{A1.Name}" gives key "A1" and field "Name" and
								// takes that field's value from the record stored under A1; if no
								// such record exists the cell text is kept as written.
								var linkedMatch = _rexLinkedField.Match(value ?? string.Empty);
								if (linkedMatch.Success) {
									var key = linkedMatch.Groups[1].Value;
									var fieldName = linkedMatch.Groups[2].Value;
									var refbo = TryGetLinked(key);
									if (refbo != null) {
										var fieldId = refbo.InfoArea.ToFieldId(fieldName);
										if (!refbo.IsSet(fieldId))
											refbo.Read(fieldId);  // read from database
										value = refbo.Get(fieldId);  // this will also decode union backing fields
										// Catalog values copied from another record get a '#'
										// prefix when IsFieldContainingCatalogCode says the source
										// field holds a catalog code.
										if (IsFieldContainingCatalogCode(refbo, fieldId))
											value = "#" + value;
									}
								}

								var fid = processor.FieldIdsByColumn[column];
								// Expression cells are evaluated; the result is set on a clone so
								// that Get returns it as field text without changing the row's
								// object, and a null result leaves the expression text in place.
								if (Expressions.GetExpressionType(value) != ExpressionType.Normal) {
									var evaluated = _services.Get<IExpressionsService>().EvaluateExpression(_services, value,
										ExpressionEvaluationPolicies.ThrowEvaluationException | ExpressionEvaluationPolicies.ThrowParseException | ExpressionEvaluationPolicies.HandleIncompleteExpression);
									if (evaluated != null && evaluated.Value != null) {
										var tmpbo = (IBusinessObject)bo.Clone();
										tmpbo.SetObject(fid, evaluated.Value);
										value = tmpbo.Get(fid);
									}
								}

								// Writes the resolved value back into the data set record, so
								// callers see the value actually used rather than the placeholder
								// or expression.
								values[valueIndex] = value;

								FieldValueSetter fvs;
								// For example column "Index" in info area "KA" uses
								// CatalogFieldValueMapper; every other column uses
								// NopFieldValueMapper.
								if (!_fieldValueMappers.TryGetValue(infoAreaId + "." + column, out fvs))
									fvs = NopFieldValueMapper;
								fvs(bo, column, fid, value, this);
							}
							break;
					}
				}

				return processor;
			}

			private void Execute(RecordProcessor processor) {
				// Check processor for function
				if (processor.Update) UpdateRecord(processor);
				else if (processor.Query != null) ReadRecord(processor);
				else CreateRecord(processor);
			}

			private void CreateRecord(RecordProcessor processor) {
				var bo = processor.BusinessObject;
				// A format row without Blob# creates nothing and registers no key; with one,
				// CreateBlob writes the format and assigns the new uid.
				if (processor.InfoAreaId == "FT") {
					if (processor.Blob == null) return;
					CreateBlob(bo, processor.Blob);
				}
				else {
					bo.New(processor.Links);
					// The blob is written after New because it is stored against the new record's
					// uid.
					if (processor.Blob != null) CreateBlob(bo, processor.Blob);
				}
				var record = processor.Record;
				if (record.Key != null) {
					// Keys are unique across all info areas of the data set; a duplicate throws
					// and CreateRecords undoes what was committed.
					if (BusinessObjects.ContainsKey(record.Key)) throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Duplicate record key '{0}' in info area {1}", record.Key, processor.InfoAreaId));
					BusinessObjects.Add(record.Key, bo);
				}
				record.Uid = bo.Uid;
				if (CreatedUids != null) CreatedUids.Add(bo.Uid);
			}

			/// <summary>
			/// Needs exactly one match; the record found is registered under the row key but not
			/// added to CreatedUids, so undo never deletes it.
			/// </summary>
			private void ReadRecord(RecordProcessor processor) {
				var records = QueryRecord(processor);
				if (records.Count == 0) throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read record into data set! No record matching the filter was found in info area '{0}'.", processor.InfoAreaId));
				if (records.Count > 1) throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read record into data set! The filter matches {0} records. We don't know which to use!?", records.Count));
				var boReadDb = records.First();
				processor.BusinessObject = boReadDb;
				var record = processor.Record;
				if (record.Key != null) BusinessObjects.Add(record.Key, boReadDb);
				record.Uid = boReadDb.Uid;
			}

			/// <summary>
			/// Zero matches is not an error, but then the key is not registered and any later
			/// reference to it fails; with several matches all are updated, yet none is registered
			/// or given to record.Uid. Updated records are not put in CreatedUids, so undo leaves
			/// them changed.
			/// </summary>
			private void UpdateRecord(RecordProcessor processor) {
				var recordsToUpdate = QueryRecord(processor);
				if (recordsToUpdate.Count == 0) return;
				var record = processor.Record;
				var singleMatch = recordsToUpdate.Count == 1;
				var boSetFields = processor.BusinessObject;
				foreach (var boResult in recordsToUpdate) {
					// copy all set fields from the template read into the query read result and update
					foreach (var fieldId in boSetFields.FieldIds) boResult.Set(fieldId, boSetFields.Get(fieldId));
					boResult.Update(processor.Links);
					if (processor.Blob != null) CreateBlob(boResult, processor.Blob);
					if (singleMatch) {
						// store the created or modified record
						processor.BusinessObject = boResult;
						record.Uid = boResult.Uid;
						if (record.Key != null) BusinessObjects.Add(record.Key, boResult);
					}
				}
			}

			/// <summary>
			/// For updates the filter comes only from the Update# text, while for reads it is the
			/// row's set fields, ANDed with the Query# text when given; in both cases links further
			/// restrict the matches.
			/// </summary>
			private IList<IBusinessObject> QueryRecord(RecordProcessor processor) {
				if (processor.Record.Key == null) throw new InvalidOperationException("Failed to read record into data set! When using column 'Query#' you have to specify a key in column '#'!");
				var templateBo = processor.BusinessObject;
				var links = processor.Links;
				var filterText = processor.Query;
				IFilterNode filter;
				if (processor.Update) {
					if (string.IsNullOrWhiteSpace(filterText) && links.Count <= 0) {
						throw new InvalidOperationException("Failed to update record in data set! Neither a filter nor a link has been specified that would allow finding the record(s) to be updated!");
					}
					filter = Filter.Parse(filterText);
				}
				else {
					filter = templateBo.ToFilter();
					if (!string.IsNullOrWhiteSpace(filterText)) filter = Filter.And(filter, Filter.Parse(filterText));
				}

				return _services.FromInfoArea(processor.InfoAreaId).Where(filter).LinkedTo(links.ToArray()).Execute();
			}

			/// <summary>
			/// A key like "XX(12,3)" ends in ')' and has '(' after at least two characters, so it
			/// splits into info area "XX" and primary key {"12","3"} and is read from the database;
			/// this path ignores lenient.
			/// </summary>
			public IBusinessObject GetLinked(string key, bool lenient = false) {
				// first try to find b/o by primary key string
				if (!string.IsNullOrEmpty(key) && key.EndsWith(")", StringComparison.CurrentCulture) && key.IndexOf("(", StringComparison.Ordinal) > 1) {
					var splitParse = key.Substring(0, key.Length - 1).Split(new[] { '(' }, StringSplitOptions.RemoveEmptyEntries);
					if (splitParse.Length == 2) {
						var infoAreaId = splitParse[0];
						var primaryKey = splitParse[1].Split(',');
						var infoArea = _services.GetInfoAreaService(infoAreaId);
						// if info area is valid try to request by primary key
						if (infoArea != null) return infoArea.ReadByPrimaryKey(primaryKey);
					}
				}

				// Empty keys yield null even when not lenient; otherwise the shared key dictionary
				// is consulted.
				if (string.IsNullOrEmpty(key)) return null;
				IBusinessObject bo;
				if (BusinessObjects.TryGetValue(key, out bo)) return bo;
				if (lenient) return null;
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
					"Failed to create a record! Linked record '{0}' does not exist!", key));
			}

			private IBusinessObject TryGetLinked(string key) { return GetLinked(key, true); }
		}
		#endregion

		[Serializable]
		private class UndoToken {
			public List<RecordUid> Uids { get; set; }
		}

		#region Loader
		/// <summary>
		/// Parses the text format: "//" starts a comment, "include path" loads another file, "base
		/// path" changes the base for later relative paths, and any other non-empty line names an
		/// info area followed by a header line and data rows up to the next empty line.
		/// </summary>
		private class Loader {
			/// <summary>
			/// Collects info areas from the main file and all includes in reading order; a Loader
			/// is meant for one Load call since this list is never reset.
			/// </summary>
			private readonly TestDataSet _dataSet;
			private const string KeywordInclude = "include";
			private const string KeywordBase = "base";

			public Loader() {
				_dataSet = new TestDataSet { InfoAreas = new List<TestDataSetInfoArea>() };
			}

			public string BasePath { get; set; }
			public TestDataSetPathResolver PathResolver { get; set; }

			public TestDataSet Load(TextReader reader) {
				Load(reader, BasePath);
				return _dataSet;
			}

			private void Load(TextReader reader, string basePath) {
				var infoAreas = new List<TestDataSetInfoArea>();
				while (true) {
					var line = ReadLine(reader);
					if (line == null) break;
					if (IsEmptyLine(line)) continue;

					if (IsKeyword(line, KeywordInclude)) OnKeywordInclude(line, basePath);
					else if (IsKeyword(line, KeywordBase)) basePath = OnKeywordBase(line, basePath);
					else {
						// load info area data set
						var infoAreaId = line.Trim();
						// LoadInfoArea consumes lines up to and including the blank line that ends
						// the block, so the loop resumes at the next block.
						var infoArea = LoadInfoArea(reader, infoAreaId);
						if (infoArea != null) { _dataSet.InfoAreas.Add(infoArea); infoAreas.Add(infoArea); }
					}
				}

				// Blob paths of the info areas of this file are resolved with the base path in
				// effect at the end of this file.
				ResolvePaths(infoAreas, basePath);
			}

			private void OnKeywordInclude(string line, string basePath) {
				var path = StripKeyword(line, KeywordInclude);
				if (String.IsNullOrWhiteSpace(path))
					throw new FormatException(string.Format(CultureInfo.InvariantCulture,
						"Failed to load data set! Missing include link in line '{0}'.", line));

				path = ResolvePath(path, basePath);

				// Paths inside an included file are resolved against that file's own directory.
				var includeBasePath = System.IO.Path.GetDirectoryName(path);

				using (var includeReader = new StreamReader(path))
					Load(includeReader, includeBasePath);
			}

			private string OnKeywordBase(string line, string basePath) {
				var path = StripKeyword(line, KeywordBase);
				if (String.IsNullOrWhiteSpace(path))
					throw new FormatException(string.Format(CultureInfo.InvariantCulture,
						"Failed to load data set! Missing argument 'path' after keyword 'base' in line '{0}'.", line));
				return ResolvePath(path, basePath);
			}

			/// <summary>
			/// Rewrites Blob# cells (matched case-insensitively) into resolved file paths.
			/// </summary>
			private void ResolvePaths(IEnumerable<TestDataSetInfoArea> infoAreas, string basePath) {
				foreach (var infoArea in infoAreas) {
					var blobColumnIndex = infoArea.Columns.IndexOf(IsBlobColumn);
					if (blobColumnIndex < 0) continue;
					foreach (var record in infoArea.Records) {
						var value = record.Values[blobColumnIndex];
						// Null, hex and XML blob values are kept inline; every other blob value
						// is passed through path resolution.
						if (value == null || IsBlobHex(value) || IsBlobXml(value)) continue;
						record.Values[blobColumnIndex] = ResolvePath(value, basePath);
					}
				}
			}

			private string ResolvePath(string path, string basePath) {
				// replace leading ~ by application base path
				if (path.StartsWith("~", StringComparison.CurrentCulture)) {
					// "~/data/x.bin" becomes the application base directory combined with
					// "data/x.bin".
					var relative = path.Substring(1).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
					path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relative);
				}

				// A supplied resolver fully replaces PathTools.MakeAbsolute.
				if (PathResolver != null) return PathResolver(path, basePath);
				return PathTools.MakeAbsolute(path, basePath);
			}

			/// <summary>
			/// Returns null at end of input, so a trailing info area id with no header line adds
			/// nothing.
			/// </summary>
			private static TestDataSetInfoArea LoadInfoArea(TextReader reader, string infoAreaId) {
				var parser = _csvWithQuotes;
				string line;
				// Separator lines such as "-----" before the header are skipped.
				var columnLine = ReadLineOrSeparator(reader);
				if (columnLine == null) return null;
				var infoArea = new TestDataSetInfoArea {
					InfoAreaId = infoAreaId,
					Columns = parser.SplitValues(columnLine),
					Records = new List<TestDataSetRecord>()
				};
				// Without a '#' column keyIndex is -1 and the rows get no key.
				var keyIndex = infoArea.Columns.IndexOf(v => v == "#");
				while (true) {
					line = ReadLineOrSeparator(reader);
					if (line == null || IsEmptyLine(line)) break;
					// Cells are split on ';' with double-quoted literals and trimmed whitespace;
					// the text "<null>" becomes a real null.
					var values = parser.SplitValues(line)
						.Select(value => value == "<null>" ? null : value)
						.ToArray();
					var record = new TestDataSetRecord {
						Values = values,
						Key = keyIndex >= 0 ? values[keyIndex] : null,
						InfoArea = infoArea
					};
					infoArea.Records.Add(record);
				}
				return infoArea;
			}

			/// <summary>
			/// Skips separator lines but returns empty lines, which include lines of only ';', so
			/// that an empty line still ends a block.
			/// </summary>
			private static string ReadLineOrSeparator(TextReader reader) {
				string line;
				do {
					line = ReadLine(reader);
					if (line == null) return null;
				} while (!IsEmptyLine(line) && IsSeparatorLine(line));
				return line;
			}

			/// <summary>
			/// Everything from the first "//" on is dropped, even inside a quoted value.
			/// </summary>
			private static string ReadLine(TextReader reader) {
				var line = reader.ReadLine();
				if (line == null) return null;
				var comment = line.IndexOf("//", StringComparison.Ordinal);
				if (comment >= 0) line = line.Substring(0, comment);
				return line;
			}

			private static bool IsKeyword(string line, string keyword) {
				// The word boundary makes "include" match "include a.txt" but not "includes"; a
				// bare "include" matches here, and StripKeyword then returns null, which raises a
				// FormatException.
				return Regex.IsMatch(line, string.Format(CultureInfo.InvariantCulture, @"^\s*{0}\b", Regex.Escape(keyword)));
			}

			private static string StripKeyword(string line, string keyword) {
				// Requires whitespace and at least one character after the keyword; trailing
				// whitespace of the argument is removed.
				var match = Regex.Match(line, string.Format(CultureInfo.InvariantCulture, @"^\s*{0}\s+(.+)$", Regex.Escape(keyword)));
				return match.Success ? match.Groups[1].Value.TrimEnd() : null;
			}

			private static bool IsEmptyLine(string line) {
				// A line of only ';' counts as empty, as in a spreadsheet row with all cells
				// blank.
				return String.IsNullOrWhiteSpace(line) || line.All(c => c == ';');
			}

			private static bool IsSeparatorLine(string line) {
				return line != null && line.All(IsLineSeparatorChar);
			}

			/// <summary>
			/// Characters that may make up a separator line.
			/// </summary>
			private static bool IsLineSeparatorChar(char value) {
				switch (value) {
					case '-':
					case '_':
					case '=':
					case ';':
						return true;
					default:
						return false;
				}
			}
		}
		#endregion
		#endregion

		private readonly IServiceLocator _services;
		/// <summary>
		/// Shared parser for header and data lines: ';' separated, double-quoted literals, trimmed
		/// cells.
		/// </summary>
		private static readonly Csv _csvWithQuotes = new Csv(";") { LiteralStart = "\"", LiteralEnd = "\"", TrimWhiteSpaces = true };
		/// <summary>
		/// Matches "{key}" or "{key.field}"; the key may not contain '.' or '}'.
		/// </summary>
		private static readonly Regex _rexLinkedField = new Regex(@"^\{([^\}\.]+)(?:.([^\}]+)){0,1}\}$", RegexOptions.Compiled);
		/// <summary>
		/// Matches "{list}" with no '.' inside, as used for participant lists.
		/// </summary>
		private static readonly Regex _rexPlaceholder = new Regex(@"^\{([^\}\.]+)\}$", RegexOptions.Compiled);
		private static readonly TestDataSetCreateRecordOptions _defaultCreateRecordOptions = new TestDataSetCreateRecordOptions();

		/// <summary>
		/// Per-column writers keyed by "InfoAreaId.Column".
		/// </summary>
		private static readonly IDictionary<string, FieldValueSetter> _fieldValueMappers = new Dictionary<string, FieldValueSetter> {
				{ "KA.Index", CatalogFieldValueMapper },
				{ "MA.ParticipantID", ParticipantsValueMapper }
		};
		/// <summary>
		/// Marks a blob cell holding hex bytes, e.g. "0x3C3F".
		/// </summary>
		private const string BlobHexPrefix = "0x";

		public TestDataSetService(IServiceLocator services) {
			if (services == null) throw new ArgumentNullException("services");
			_services = services;
		}

		#region ITestDataSetService implementation

		public string CreateRecords(TestDataSet dataSet) { return CreateRecords(dataSet, null); }

		/// <summary>
		/// Runs every info area through one Processor inside a security zone and transactions,
		/// collects uids of created records into the undo token, undoes committed work on any
		/// failure, and refreshes catalogs, variables, formats or configuration only after success.
		/// </summary>
		public string CreateRecords([NotNull]TestDataSet dataSet, TestDataSetCreateRecordOptions options) {
			if (dataSet == null) throw new ArgumentNullException("dataSet");
			options = options ?? _defaultCreateRecordOptions;

			var businessObjects = new Dictionary<string, IBusinessObject>();
			var undoToken = new UndoToken { Uids = new List<RecordUid>() };

			RefreshOptions refreshOptions = null;
			// Created lazily so that Refresh is called only when a relevant info area was
			// processed.
			Func<RefreshOptions> getRefreshOptions = () => refreshOptions ?? (refreshOptions = new RefreshOptions());
			bool refreshConfiguration = false;

			var securityZoneOptions = new SecurityZoneOptions { IgnoreRights = false };
			if (options.IgnoreRights) {
				// Ignoring rights requires the user to be in role "su"; otherwise
				// AccessDeniedException is thrown before any record is touched.
				if (!_services.Get<ICrmBaseSession>().User.IsInRole("su")) throw new AccessDeniedException("You are not authorized to execute the requested operation.");
				securityZoneOptions.IgnoreRights = true;
			}
			var transactionService = _services.Get<ITransactionService>();
			try {
				ITransaction transaction = null;
				try {
					var processor = new Processor(_services) { BusinessObjects = businessObjects };
					using (SecurityZone.Enter(securityZoneOptions)) {
						foreach (var infoArea in dataSet.InfoAreas) {
							// Perform the processing. It might take multiple iterations with each of them processing one info area.
							// Processing is done in a single transaction per info area but there might be multiple iterations within the same transaction.
							// Only commit when the next info area doesn't support transactions or changes to the schema need to be committed before.
							
							// Make sure an ongoing iteration is committed (and the transaction further closed) when the next info area doesn't support transactions.
							if (!InfoAreaSupportsTransactions(infoArea.InfoAreaId)) {
								// Uids are moved into the undo token only after their transaction
								// is committed, so rolled-back records are never deleted by undo.
								if (transaction != null) {
									transaction.Commit();
									transaction = null;
									undoToken.Uids.AddRange(processor.CreatedUids);
									processor.CreatedUids.Clear();
								}
							}
							// Only open a new transaction if info areas supporting transactions are present.
							else if (transaction == null) {
								transaction = transactionService.BeginTransaction(false);
							}

							processor.Execute(infoArea);

							// The flags are only collected here and applied after all info areas
							// succeeded.
							switch (infoArea.InfoAreaId) {
								case "KW":
								case "KA":
									getRefreshOptions().Catalogs = true;
									break;
								case "Z6":
								case "Z5":
									getRefreshOptions().Variables = true;
									break;
								case "FT":
									getRefreshOptions().Formats = true;
									break;
								case "MC":
									refreshConfiguration = true;
									break;
							}

							// Without a transaction each record is already stored, so its uid goes
							// straight into the token.
							if (transaction == null) {
								undoToken.Uids.AddRange(processor.CreatedUids);
								processor.CreatedUids.Clear();
							}

							// Commit when an info area is the last to be modified before changes to the schema need to be committed.
							if ((infoArea.InfoAreaId == "KA" || infoArea.InfoAreaId == InfoAreaIds.RelationLevel) && transaction != null) {
								transaction.Commit();
								transaction = null;
								// The records of the committed transaction become undoable.
								undoToken.Uids.AddRange(processor.CreatedUids);
								processor.CreatedUids.Clear();
							}
						}
						if (transaction != null && transaction.IsActive) transaction.Commit();
						// Records of the final transaction become undoable after its commit.
						undoToken.Uids.AddRange(processor.CreatedUids);
					}
				}
				finally {
					// Reached while still active only when an exception escaped before commit, so
					// the open transaction's records are rolled back rather than deleted.
					if (transaction != null && transaction.IsActive) transaction.Rollback();
				}
			}
			catch {
				// Deletes records from already committed transactions; uids of the rolled-back
				// transaction never reached the token.
				UndoCreateRecords(CreateUndoToken(undoToken));
				throw;
			}

			// schema has changed and needs to be refreshed
			if (refreshOptions != null) _services.Get<IMaintenanceService>().Refresh(refreshOptions);
			// refresh the cached configuration
			if (refreshConfiguration) _services.Get<ISession>().Configuration.RefreshCache();

			return CreateUndoToken(undoToken);
		}

		/// <summary>
		/// Inverse of CreateUndoToken; an empty or null token gives null, and a string that is not
		/// base64 throws a FormatException.
		/// </summary>
		static UndoToken ParseUndoToken(String data) {
			if (String.IsNullOrEmpty(data)) return null;
			var decoded = Encoding.UTF8.GetString(Convert.FromBase64String(data));
			return new UndoToken {
				Uids = decoded.Split(",").Select(uid => RecordUid.Parse(uid)).ToList()
			};
		}

		/// <summary>
		/// Uids "A" and "B" become "A,B", encoded as UTF-8 and then base64; an empty list gives an
		/// empty string, which ParseUndoToken turns into null.
		/// </summary>
		static String CreateUndoToken(UndoToken undoToken) {
			var token = undoToken.Uids.Select(uid => uid.ToString()).Join(",");
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(token));
		}

		public void UndoCreateRecords(String token) {
			if (token == null) throw new ArgumentNullException("token");
			var data = ParseUndoToken(token);
			if (data == null || data.Uids == null || data.Uids.Count == 0) return;
			// Reversed so records created later, which may link to earlier ones, are deleted
			// first.
			data.Uids.Reverse();
			foreach (var uid in data.Uids) {
				var infoAreaService = _services.GetInfoAreaService(uid.InfoAreaId);
				try {
					infoAreaService.Delete(uid);
				}
				catch (BusinessLogicException exception) {
					// A BusinessLogicException with error code 24 skips that uid; any other
					// failure stops the undo with the remaining uids undeleted.
					if (exception.ErrorUid.Code == 24) continue;
					throw;
				}
			}
		}

		/// <summary>
		/// Copies current database values into the records' Values, e.g. after the server has
		/// filled in fields on create.
		/// </summary>
		public void ReloadRecords(TestDataSet dataSet) {
			foreach (var infoArea in dataSet.InfoAreas) LoadRecords(infoArea);
		}

		private void LoadRecords(TestDataSetInfoArea dataSetInfoArea) {
			var infoAreaService = _services.GetInfoAreaService(dataSetInfoArea.InfoAreaId);
			var columns = dataSetInfoArea.Columns;
			// select fields for loading
			var fieldIds = columns.Where(h => !h.EndsWith("#", StringComparison.CurrentCulture)).Select(infoAreaService.ToFieldId).ToArray();
			// get field ids by column name
			var fieldIdsByColumn = columns.Where(h => !h.EndsWith("#", StringComparison.CurrentCulture)).ToDictionary(h => h, infoAreaService.ToFieldId);
			foreach (var record in dataSetInfoArea.Records) {
				// create business object
				if (!record.Uid.IsValid) continue;
				var bo = new BusinessObject(infoAreaService) { Uid = record.Uid };
				bo.Read(fieldIds);
				var columnIndex = -1;
				foreach (var column in columns) {
					columnIndex++;
					int fieldId;
					if (!fieldIdsByColumn.TryGetValue(column, out fieldId)) continue;
					// Only field columns are overwritten; key, link and other '#' columns keep
					// their text.
					record.Values[columnIndex] = bo.Get(fieldId);
				}
			}
		}

		private static bool IsBlobColumn(string column) { return String.Compare(column, "Blob#", StringComparison.OrdinalIgnoreCase) == 0; }
		private static bool IsBlobHex(string value) { return !String.IsNullOrWhiteSpace(value) && value.StartsWith(BlobHexPrefix, StringComparison.CurrentCulture); }
		private static bool IsBlobXml(string value) { return !String.IsNullOrWhiteSpace(value) && value.StartsWith("<", StringComparison.CurrentCulture); }
		private static bool IsBlobXmlFile(string value) { return !String.IsNullOrWhiteSpace(value) && value.EndsWith(".xml", StringComparison.OrdinalIgnoreCase); }
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "infoAreaId", Justification = "Reserved for future use!")]
		private static bool InfoAreaSupportsTransactions(string infoAreaId) {
			return true;
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public TestDataSet LoadDataSet(TextReader reader, TestDataSetPathResolver pathResolver = null) {
			return new Loader { PathResolver = pathResolver }.Load(reader);
		}

		/// <summary>
		/// Builds one info area per result column, with field names as columns; records get keys
		/// formed from the alias and row index, e.g. alias "c" gives "c0", "c1", and carry their
		/// uids so ReloadRecords can refresh them.
		/// </summary>
		public TestDataSet LoadDataSet([NotNull] IQueryResultSet queryResultSet) {
			if (queryResultSet == null) throw new ArgumentNullException("queryResultSet");
			var dataSet = new TestDataSet { InfoAreas = new List<TestDataSetInfoArea>() };
			var schema = _services.Get<IDatabaseSchema>();
			foreach (var resultColumn in queryResultSet.Columns) {
				var infoAreaSchema = schema[resultColumn.InfoAreaId];
				var infoArea = new TestDataSetInfoArea {
					InfoAreaId = resultColumn.InfoAreaId,
					Columns = resultColumn.FieldIds.Select(fieldId => infoAreaSchema.ToFieldName(fieldId)).ToArray(),
					Records = new List<TestDataSetRecord>()
				};
				dataSet.InfoAreas.Add(infoArea);
				var rowIndex = 0;
				foreach (var resultRow in queryResultSet.Rows) {
					var bo = resultRow[resultColumn.ColumnIndex];
					var record = new TestDataSetRecord {
						InfoArea = infoArea,
						Key = resultColumn.Alias + rowIndex,
						Uid = bo.Uid,
						Values = resultColumn.FieldIds.Select(fieldId => bo.Get(fieldId)).ToArray()
					};
					infoArea.Records.Add(record);
					rowIndex++;
				}
			}
			return dataSet;
		}
		#endregion

		#region Field value mappers
		private static void NopFieldValueMapper(IBusinessObject bo, string fieldName, int fieldId, string value, Processor processor) {
			bo.Set(fieldId, value);
		}

		/// <summary>
		/// A numeric core catalog number is replaced by the number of the catalog whose
		/// CatalogNoCore matches, e.g. core 5 mapped to catalog 1005 gives "1005"; other values, or
		/// no match, are stored unchanged.
		/// </summary>
		private static void CatalogFieldValueMapper(IBusinessObject bo, string fieldName, int fieldId, string value, Processor processor) {
			int catalogNo;
			if (Int32.TryParse(value, out catalogNo) && CatalogNos.IsCoreCatalogNo(catalogNo)) {
				// get real catalog no
				var catalog = bo.InfoArea.Services.Get<ICatalogsService>().GetCatalogs(false).FirstOrDefault(c => c.CatalogNoCore == catalogNo);
				if (catalog != null) value = catalog.CatalogNo.ToString(CultureInfo.InvariantCulture);
			}
			bo.Set(fieldId, value);
		}

		/// <summary>
		/// Expands "{entry,entry}" where an entry is a number or a record key, optionally followed
		/// by ":Type"; numbers become participants with -1 as the second value, keys are resolved
		/// through GetLinked and fields 0 and 2 of that record are read.
		/// </summary>
		private static void ParticipantsValueMapper(IBusinessObject bo, string fieldName, int fieldId, string value, Processor processor) {
			var match = _rexPlaceholder.Match(value);
			if (match.Success) {
				value = match.Groups[1].Value;
				var linkedIds = value.Split(",");
				var participants = new List<Participant>();
				foreach (var linkedId in linkedIds) {
					var participantType = ParticipationType.None;
					var linkedKey = linkedId;
					var separator = linkedId.IndexOf(":", StringComparison.Ordinal);
					if (separator > 0) {
						// The type is parsed case-insensitively; an unknown name falls back to
						// ParticipationType.None.
						if (!Enum.TryParse(linkedId.Substring(separator + 1), true, out participantType)) participantType = ParticipationType.None;
						linkedKey = linkedId.Substring(0, separator);
					}
					Participant participant;

					int linkedAddressNo;
					if (Int32.TryParse(linkedKey, out linkedAddressNo)) participant = new Participant(linkedAddressNo, -1, participantType);
					else {
						var linkedBo = processor.GetLinked(linkedKey);
						// GetLinked throws for unknown keys, so only an empty key is skipped here.
						if (linkedBo == null) continue;
						linkedBo.Read(0, 2);
						participant = new Participant(linkedBo.GetInt32(0), linkedBo.GetInt32(2), participantType);
					}
					participants.Add(participant);
					// Re-formatted after each entry, so the final value lists every participant
					// added.
					value = ParticipantTools.Format(participants);
				}
			}
			bo.Set(fieldId, value);
		}
		#endregion
		#region Helper
		/// <summary>
		/// Document info areas store the file at the given path; format records accept hex, inline
		/// XML or an XML file and get the new format's uid; other info areas accept hex bytes,
		/// inline XML, an ".xml" file read as XML or any other file as raw bytes. A blank value
		/// writes nothing.
		/// </summary>
		private static void CreateBlob(IBusinessObject bo, String blob) {
			if (String.IsNullOrWhiteSpace(blob)) return;
			if (DocumentsTools.IsDocumentInfoArea(bo.InfoArea.InfoAreaId)) {
				var documentsService = bo.Session.Services.Get<IDocumentsService>();
				using (var fileStream = File.OpenRead(blob)) documentsService.SaveDocument(bo.Uid, fileStream);
			}
			else if (bo.InfoArea.InfoAreaId == "FT") {
				var formatsService = bo.Session.Services.Get<IFormatsService>();
				string formatXml;
				if (IsBlobHex(blob)) {
					// Blob hex
					var formatXmlByteArray = ParserTools.FromHexString(blob.Substring(BlobHexPrefix.Length));
					using (var formatXmlStream = new MemoryStream(formatXmlByteArray))
					using (var formatXmlStreamReader = new StreamReader(formatXmlStream))
						formatXml = formatXmlStreamReader.ReadToEnd();
				}
				else if (IsBlobXml(blob)) {
					// Blob XML content
					formatXml = blob;
				}
				else {
					// Assume filename holding XML content
					formatXml = File.ReadAllText(blob);
				}
				var formatWriteResult = formatsService.WriteContents(formatXml);
				// Replaces the uid because writing the format creates the record, and CreateRecord
				// then stores this uid.
				bo.Uid = RecordUid.From("FT", formatWriteResult.RecordId);
			}
			else if (IsBlobHex(blob)) {
				using (var blobStream = new MemoryStream(ParserTools.FromHexString(blob.Substring(BlobHexPrefix.Length))))
					bo.WriteBlob(blobStream);
			}
			else if (IsBlobXml(blob)) {
				// the xml must conform to the schema (for info areas that do have xml BLOBs)
				// else an xml exception will be thrown 
				using (var blobReader = XmlReader.Create(new StringReader(blob))) bo.WriteBlob(blobReader);
			}
			else if (IsBlobXmlFile(blob)) {
				using (var blobReader = XmlReader.Create(blob)) bo.WriteBlob(blobReader);
			}
			else {
				using (var blobStream = File.OpenRead(blob)) bo.WriteBlob(blobStream);
			}
		}

		/// <summary>
		/// Fields 1, 2 and 4 of info area "KA" always count; elsewhere a field counts only when the
		/// object encodes catalogs by index and the schema marks the field as a catalog.
		/// </summary>
		private static bool IsFieldContainingCatalogCode(IBusinessObject bo, int fieldId) {
			if (bo.InfoArea.InfoAreaId == "KA") {
				switch (fieldId) {
					case 4:
					case 1:
					case 2:
						return true;
				}
			}
			if (bo.CatalogValueEncoding != CatalogValueEncoding.UseCatalogIndex) return false;
			IFieldSchema fieldSchema;
			if (bo.InfoArea.Schema.TryGetField(fieldId, out fieldSchema) && fieldSchema.IsCatalog()) return true;
			return false;
		}
		#endregion
	}
}
