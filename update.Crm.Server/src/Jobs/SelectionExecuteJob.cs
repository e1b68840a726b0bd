/*
 * Executes a campaign selection, either by a record id in the first parameter or by an external
 * key in the second. Its export name begins with "Deactivated/".
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "Deactivated/TodoJob/6", Scope = "$transient")]
    internal class SelectionExecuteJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // the first parameter is the record ID of the campaign selection
            var recordId = RecordId.Invalid;
            string externalKey = null;
            string[] parameters = request.Parameters;
            // recordId stays RecordId.Invalid when the first parameter is missing or empty, so the
            // external key is used instead.
            if (parameters.Length > 0 && !String.IsNullOrEmpty(parameters[0]))
            {
                recordId = TodoJobTools.ParseRecordId(services, "FT", parameters[0]).RecordId;
            }

            // see if we are passed an external code instead
            if (parameters.Length > 1)
            {
                // The key is read even when a record id was parsed, but it is only used when that
                // id is invalid.
                externalKey = parameters[1];
            }

            ISession session = services.Get<ISession>();
            // With neither a valid id nor a second parameter, Execute receives a null external
            // key.
            if (recordId.IsValid)
            {
                session.Selections.Execute(recordId.ToInt64(), request.OnBehalfOfRepId);
            }
            else
            {
                session.Selections.Execute(externalKey, request.OnBehalfOfRepId);
            }

            return new TodoExecutionResponse { Success = true, Message = session.LoadString(14025) };
        }
    }
}
