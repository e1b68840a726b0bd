/*
 * Plain data holder for one analytics model record, with settable properties and no behaviour, so
 * any check on Id, Flags or the JSON text in FormOptions happens in the code that reads it.
 */
using System;

namespace update.Configuration.Contracts.Analytics
{
    public class AnalyticsModel
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public string Tenant { get; set; }

        public string FormName { get; set; }

        public string GroupName { get; set; }

        public string Description { get; set; }

        public int Flags { get; set; }

        public bool Visible { get; set; }

        public string OriginalModelName { get; set; }

        /// <summary>
        /// Json
        /// </summary>
        public string FormOptions { get; set; }
    }
}
