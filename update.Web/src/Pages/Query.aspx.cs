/*
 * Runs a read query, addressed either by name or by URI, and writes its result to the feed
 * together with a flag telling whether association mode may be changed. With no query given, only
 * that flag is written. The scope comes from the Scope parameter or, when that is absent, from
 * FormatType parsed as a scope name.
 */
using System;
using update.Configuration.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.Extensions;
using update.Web.Base;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using update.Crm.Core.Contracts;
using ProcessState = update.Crm.Core.Contracts.ProcessState;

namespace update.Web.Pages
{
    /// <summary>
    /// Provides query service.
    /// </summary>
    [PageParameters]
    public class Query : BasePage
    {
        [PageParameter(Name = "Query", DeprecatedName = "Format")]
        public string QueryName { get; set; }

        /// <summary>
        /// Same as QueryName, only deprecated. Used to ensure old scripts still work.
        /// </summary>
        [PageParameter(Name = "QueryName")]
        public string QueryNameOld { get; set; }

        [PageParameter(Name = "Scope")]
        public UnitLookupScope? Scope { get; set; }

        [PageParameter(Name = "FormatType")]
        public string FormatType { get; set; }

        protected override void OnGet()
        {
            base.OnGet();

            // ?? falls back only on null, so an empty Query value still wins over QueryName and
            // ends in the flag-only branch below.
            string query = QueryName ?? QueryNameOld;

            if (String.IsNullOrEmpty(query))
            {
                bool changeUseAssociationsEnabled = CanChangeAssociationMode();
                WriteFeed(writer => writer.Write("canChangeAssociationMode", changeUseAssociationsEnabled));
                return;
            }

            // An explicit Scope always wins; FormatType is parsed case-insensitively, and an
            // unparsable value is ignored, leaving Scope null.
            if (!Scope.HasValue && FormatType != null)
            {
                UnitLookupScope unitLookupScope;

                if (Enum.TryParse(FormatType, true, out unitLookupScope))
                {
                    Scope = unitLookupScope;
                }
            }

            WriteFeed(writer =>
            {
                var queryService = Services.Get<IQueryService>();
                var readQuery = queryService.CreateCommand<IReadQueryCommand>();

                // Strings that UriTools recognises as URIs are passed as an absolute Uri, every
                // other string as a query name.
                if (UriTools.IsUri(query))
                {
                    readQuery.Uri = new Uri(query, UriKind.Absolute);
                }
                else
                {
                    readQuery.Name = query;
                }

                readQuery.Scope = Scope;

                var queryCommand = readQuery.Execute();

                if (queryCommand != null)
                {
                    // Properties is given a default instance so that Feed receives a properties
                    // object.
                    if (queryCommand.Properties == null)
                    {
                        queryCommand.Properties = new QueryProperties();
                    }

                    writer.Write("canChangeAssociationMode", CanChangeAssociationMode());
                    queryCommand.Feed(Services, writer, "query");
                }
            });
        }

        private bool CanChangeAssociationMode()
        {
            // TryGet lets the flag be false when no process service is registered; otherwise it is
            // true only while the process state for that id is On.
            var processService = Services.TryGet<ICrmProcessService>();

            return processService == null
                ? false
                : processService.GetProcessState("70000260") == ProcessState.On;
        }
    }
}
