/*
 * Input for a to-do job: the execution type, representative id, to-do id and parameters, plus the
 * service locator and the loaded to-do record that are used while the job runs.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Server.TodoJobs
{
    public class TodoExecutionRequest : ICloneable
    {
        public string ExecutionType { get; set; }
        public int OnBehalfOfRepId { get; set; }
        public string TodoId { get; set; }
        public string[] Parameters { get; set; }
        public IServiceLocator Services { get; set; }
        public IBusinessObject Todo { get; set; }

        public object Clone()
        {
            return new TodoExecutionRequest
                {
                    ExecutionType = ExecutionType,
                    OnBehalfOfRepId = OnBehalfOfRepId,
                    TodoId = TodoId,
                    Parameters = Parameters
                };
        }
    }
}
