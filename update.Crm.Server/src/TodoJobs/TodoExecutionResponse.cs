using System;
using System.Globalization;
using System.Runtime.Serialization;
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Server.TodoJobs
{
    [Serializable]
    [DataContract]
    internal class TodoExecutionResponse
    {
        public TodoExecutionResponse()
        {
            // The state defaults to Finished while Success defaults to false, so an untouched
            // response makes ProcessResponse mark the to-do as Error.
            State = TodoState.Finished;
        }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public string[] FileNames { get; set; }

        [DataMember]
        public bool InProgress { get; set; }

        [DataMember]
        public TodoState State { get; set; }

        /// <summary>
        /// Only Success and Message appear in the string form.
        /// </summary>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "Success: {0}, Message: {1}", Success, Message);
        }
    }
}
