/*
 * Job description for a to-do job, identified by the to-do id of its execution request.
 */
using update.Lib.Contracts.Jobs;

namespace update.Crm.Server.TodoJobs
{
    public class ToDoJobDescription : JobDescription
    {
        public TodoExecutionRequest Request { get; set; }
        public string ExecutionType { get; set; }

        public override string UID
        {
            get
            {
                return Request?.TodoId ?? "";
            }
            set { }
        }


        protected override JobDescription Clone(JobDescription newJobDescription)
        {
            // The base copy gets its own cloned request, so the original and the copy do not share
            // one request object.
            var clone = base.Clone(newJobDescription) as ToDoJobDescription;
            // ReSharper disable once PossibleNullReferenceException
            clone.Request = (Request.Clone() as TodoExecutionRequest);
            return clone;
        }
    }
}
