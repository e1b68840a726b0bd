/*
 * Serves search screens with combined search-and-list views, default field values, filter field
 * controls, searchable info areas and quick search definitions, each read from the session's
 * services or configuration and then written to the channel writer or returned. View building goes
 * through an IBuildSearchViewCommand from IViewService, with the options assigned before Execute.
 * The other reads delegate to SearchTools and FieldGroupTools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using update.Configuration;
using update.Configuration.Contracts;
using update.Crm.Base;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Web.Extensions;
using update.Lib.Extensions;
using update.Crm.Contracts.Services;
using update.Crm.Services;
using update.Web.Lib;
using update.Web.Extensions;
using update.Crm.Configuration.Extensions;

namespace update.Web.Channels
{
    [Channel]
    public sealed class SearchChannel : Channel
    {

        [ChannelMethod]
        public void GetSearchAndList(IChannelWriter writer, BuildSearchViewOptions options)
        {
            // Null options are rejected before any command is created.
            if (options == null) throw new ArgumentNullException("options");

            var command = Services.Get<IViewService>().CreateCommand<IBuildSearchViewCommand>();
            command.Options = options;
            var results = command.Execute();
            results.Feed(writer);
        }

        [ChannelMethod]
        public void GetDefaultValues(IChannelWriter writer, string infoAreaId, string fixedFieldValues, string defaultFieldValues, RecordUid linkUid)
        {
            var defaultValues = SearchTools.GetDefaultValues(
                Services,
                infoAreaId,
                fixedFieldValues,
                defaultFieldValues,
                linkUid);
            defaultValues.Feed(writer);
        }

        [ChannelMethod]
        public void GetFieldControl(IChannelWriter writer, String fieldGroupName)
        {
            // Only the Filter field control of the named group is looked up; if none exists,
            // nothing is written.
            var fieldControl = FieldGroupTools.TryGetFieldControl(
                ConfigurationSession,
                FieldControlType.Filter,
                new[] { fieldGroupName });

            if (fieldControl != null)
                fieldControl.Feed(writer, "fieldControl", EditModes.List);
        }

        [ChannelMethod]
        public String[] GetSearchableInfoAreaIds(Boolean forGenericLink = false)
        {
            // Info areas are sorted by label and then reduced to ids, so the ids come out in label
            // order: labels Account and Contact give their ids in that order, whatever the ids
            // themselves are.
            return SearchTools
                .GetSearchableInfoAreas(Services, forGenericLink)
                .OrderBy(i => i.InfoAreaLabel)
                .Select(i => i.InfoAreaId)
                .ToArray();
        }

        [ChannelMethod]
        [CacheOutput(MustRevalidate = true, ClientTimeSpan = (60 * 60), Private = true)]
        public void GetQuickSearches(IChannelWriter writer)
        {
            var configuration = this.ConfigurationSession.Configuration;
            // The configured definition is written as one quickSearch entry holding the raw JSON
            // string; a missing or empty value leaves quickSearches as an empty array.
            var json = configuration.GetWebConfigJson("QuickSearch.Definition");
            writer.WriteArrayStart("quickSearches");
            if (!String.IsNullOrEmpty(json))
            {
                writer.Write("quickSearch", json);
            }
            writer.WriteArrayEnd();
        }
    }
}
