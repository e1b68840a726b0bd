#region + Using Directives

using System.CodeDom.Compiler;
using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Jobs;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Jobs;

#endregion

namespace update.Web.Channels;

#region ImportChannel

/// <summary>
/// Imports data.
/// </summary>
[Channel]
public sealed class ImportChannel : Channel
{
    #region + Test

    /// <summary>
    /// Tests an import file without actually imporing
    /// the data.
    /// </summary>

    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [ChannelMethod]
    public int ImportTest(ImportTestOptions options)
    {
        return StartJob(options);
    }

    #endregion

    /// <summary>
    /// Imports data into update.NET CRM.
    /// </summary>

    [ChannelMethod]
    public int Import(ImportOptions options)
    {
        return StartJob(options);
    }

    /// <summary>
    /// Returns all import formats known to update.NET.
    /// </summary>

    [ChannelMethod]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    public ImportFormats GetFormats()
    {
        return Services.Get<IImportService>().FormatDefinitions;
    }

    private int StartJob(ImportOptions options)
    {
        options.FileName = PathTools.RestrainedCombinePath(Session.TempStorage.Path, options.FileName);
        return Services.Get<IJobManager>().Enqueue(new SimpleImportJob(Session.Services, options)).Id;
    }

    #region Conversion

    public static Result CreateResult(ImportExportResults import, IDatabaseSchema schema)
    {
        return new Result
        {
            ProtocolUid = import.ComProtocol != null
                ? RecordUid.From(schema.ToInfoAreaId(import.ComProtocol.InfoAreaIndex), RecordId.FromInt64(import.ComProtocol.RecordId))
                : RecordUid.Invalid
        };
    }

    public static TestResult CreateResult(ImportTestResult result, IErrorMessagesService errorService)
    {
        return new TestResult
        {
            EndOfFile = result.EOF,
            Rows = result.Rows.ToEmptyIfNull().Select(r => CreateResultRow(r, errorService)).ToList()
        };
    }

    private static ResultRow CreateResultRow(ImportTestResultRow row, IErrorMessagesService errorService)
    {
        var result = Create<ResultRow, ResultErrorRow>(row.Error, errorService);
        result.Index = row.No;
        result.Cells = row.Cells.ToEmptyIfNull().Select(c => CreateResultRowCell(c, errorService)).ToList();
        return result;
    }

    private static ResultCell CreateResultRowCell(ImportTestResultCell cell, IErrorMessagesService errorService)
    {
        var result = Create<ResultCell, ResultErrorCell>(cell.Error, errorService);
        result.FieldId = cell.FieldId;
        result.InfoAreaId = cell.InfoAreaId;
        result.OriginalValue = cell.RawValue;
        result.TransformedValue = cell.Value;
        result.HasChanged = cell.RawValue != null && !cell.RawValue.Equals(cell.Value);
        return result;
    }

    private static T Create<T, TError>(int error, IErrorMessagesService errorService)
        where T : new()
        where TError : T, IErrorContainer, new()
    {
        if (error != 0)
        {
            var result = new TError();
            result.Error = error;
            result.ErrorMessage = errorService.Get(ErrorUid.From("update.Crm.Core", Math.Abs(error)));
            return result;
        }

        return new T();
    }

    #endregion

    #region Contracts

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class TaskData
    {
        public int New { get; set; }
        public int Updated { get; set; }
        public int Deleted { get; set; }
        public int Matchup { get; set; }
        public int Similar { get; set; }
        public int False { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class TaskErrorData : TaskData, IErrorContainer
    {
        public int Error { get; set; }
        public string ErrorMessage { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class Result
    {
        public RecordUid ProtocolUid { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class TestResult
    {
        public bool EndOfFile { get; set; }
        public IList<ResultRow> Rows { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultRow
    {
        public int Index { get; set; }
        public IList<ResultCell> Cells { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultErrorRow : ResultRow, IErrorContainer
    {
        public int Error { get; set; }
        public string ErrorMessage { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultCell
    {
        public int Index { get; set; }
        public int FieldId { get; set; }
        public string InfoAreaId { get; set; }
        public string OriginalValue { get; set; }
        public string TransformedValue { get; set; }
        public bool HasChanged { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultErrorCell : ResultCell, IErrorContainer
    {
        public int Error { get; set; }
        public string ErrorMessage { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public interface IErrorContainer
    {
        int Error { get; set; }
        string ErrorMessage { get; set; }
    }

    #endregion
}

#endregion
