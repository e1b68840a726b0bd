/*
 * Data holder for a social process: string id, target and label, plus its ProcessState from the
 * CRM core contracts.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Core.Contracts;

namespace update.Crm.Social
{
    public class SocialProcess
    {
        public String Id { get; set; }

        public String Target { get; set; }

        public String Label { get; set; }

        public ProcessState State { get; set; }
    }
}
