namespace update.Web.Channels
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using update.Crm.BusinessObjects;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Catalogs;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Formats;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Links;
    using update.Crm.Contracts.Services;
    using update.Crm.Contracts.Views;
    using update.Crm.Core.Contracts;
    using update.Crm.Extensions;
    using update.Crm.Formats;
    using update.Crm.Links;
    using update.Crm.Schema;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Export;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Web.Base.Contracts.Channels;
    using update.Web.Channels.Feeds;
    using update.Web.Contracts.Services;
    using update.Web.Extensions;
    using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

    /// <summary>
    /// Provides an API for CRM business objects.
    /// </summary>
    [Channel]
    public sealed class BusinessObjectsChannel : Channel
    {
        /// <summary>
        /// Copies a record.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="sourceUid">The uid of the record to copy.</param>
        /// <param name="destinationInfoAreaId">The id of the destination info area.</param>
        /// <param name="options">Additional options for the copy operation.</param>
        /// <exception cref="ArgumentNullException">The specified <paramref name="destinationInfoAreaId"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">The specified <paramref name="sourceUid"/> is not valid.</exception>
        [ChannelMethod]
        public void Copy(IChannelWriter writer, RecordUid sourceUid, string destinationInfoAreaId, CopyOptions options)
        {
            if (destinationInfoAreaId == null)
            {
                throw new ArgumentNullException("destinationInfoAreaId");
            }

            if (!sourceUid.IsValid)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "The record uid '{0}' specified for parameter 'sourceUid' is invalid.", sourceUid);
                throw new ArgumentException(message, "sourceUid");
            }

            var optionsClone = new CopyRecordOptions();
            if (options != null)
            {
                if (options.PartnerRoleRecordIds != null)
                {
                    optionsClone.PartnerRoleRecordIds = RecordId.ToInt64(options.PartnerRoleRecordIds);
                }

                optionsClone.Recursive = options.Recursive;
            }

            ICopyCommand cmd = Services.GetInfoAreaService(sourceUid.InfoAreaId).CreateCommand<ICopyCommand>();
            cmd.Options = optionsClone;
            cmd.RecordId = sourceUid.RecordId;
            cmd.DestinationInfoAreaId = destinationInfoAreaId;
            cmd.Execute().Feed(writer, "destinationUid");
        }

        /// <summary>
        /// Duplicates a record.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="options">Options for the duplicate operation.</param>
        [ChannelMethod]
        public void Duplicate(IChannelWriter writer, DuplicateOptions options)
        {
            IDuplicateCommand cmd = Services.GetInfoAreaService(options.Uid.InfoAreaId).CreateCommand<IDuplicateCommand>();
            cmd.RecordId = options.Uid.RecordId;
            cmd.IgnoreFields = options.IgnoreFields;
            cmd.IgnoreLinkMode = options.IgnoreLinkMode;
            cmd.IgnoreCustomLinks = options.IgnoreCustomLinks;
            cmd.Execute().Feed(writer);
        }

        /// <summary>
        /// Checks whether the specified record matches the given filter statements.
        /// </summary>
        /// <param name="uid">The uid of the record.</param>
        /// <param name="filterStatements">The filter statements.</param>
        /// <returns>True if the record matches the filters, otherwise false.</returns>
        [ChannelMethod]
        public bool[] Match(RecordUid uid, string[] filterStatements)
        {
            return update.Crm.Filters.FilterTools.Match(Services, uid, filterStatements);
        }

        /// <summary>
        /// Gets URLs for the specified record.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="uid">The uid of the record.</param>
        [ChannelMethod]
        public void GetUrls(IChannelWriter writer, RecordUid uid)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The record uid '{0}' specified for parameter 'uid' is invalid.", uid), "uid");
            }
            update.Lib.Contracts.Services.IServiceLocator serviceLocator = this.Services;
            IRecordUrl url = serviceLocator.Get<IUrlBuilderService>().BuildUrl(serviceLocator, uid, null);

            dynamic texts = update.Configuration.Texts.Current;

            writer.WriteElementStart("urls");
            writer.Write("title", url.Title);
            writer.Write("url", url.Url);
            writer.Write("webUrl", url.UrlFor(ApplicationType.Crm));
            writer.Write("winUrl", url.UrlFor(ApplicationType.Win));
            writer.Write("mobileUrl", url.UrlFor(ApplicationType.Mobile));
            writer.Write("touchUrl", url.UrlFor(ApplicationType.Touch));
            string webText = texts.TXT_net_update_protocol_1;
            writer.Write("webText", webText.FormatVar(url.Properties));
            string winText = texts.TXT_net_update_protocol_0;
            writer.Write("winText", winText.FormatVar(url.Properties));
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Updates multiple records with the same values.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="uids">The uids of the records to update.</param>
        /// <param name="fields">The fields to update and their new values.</param>
        [ChannelMethod]
        public void UpdateMany(IChannelWriter writer, RecordUid[] uids, CrudChannel.CrudWriteField[] fields)
        {
            Requires.NotNull(uids, "uids");
            Requires.NotNull(fields, "fields");

            CrudChannel.CrudUpdateRequest[] requests = uids.Select(uid => new CrudChannel.CrudUpdateRequest { Uid = uid, Fields = fields }).ToArray();
            IList<ICrudResult> srvResults = this.Services.Get<ICrudService>().ExecuteBatch(requests, false);
            Channels.Feeds.CrudFeed.Feed(this, writer, requests, srvResults);
        }

        /// <summary>
        /// Reads all values that are common to a set of records.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="uids">The uids of the records to read.</param>
        /// <param name="fields">The fields to read.</param>
        [ChannelMethod]
        public void ReadCommonValues(IChannelWriter writer, RecordUid[] uids, string[] fields)
        {
            Requires.NotNull(uids, "uids");
            Requires.NotNull(fields, "fields");

            string recordInfoArea;
            if (!uids.Select(uid => uid.InfoAreaId).AllEqual(out recordInfoArea))
            {
                throw new ArgumentException("The info area ids of all record uids must be equal.", "uids");
            }

            IServiceLocator serviceLocator = Services;
            CrudChannel.CrudReadRequest[] requests = uids.Select(uid => new CrudChannel.CrudReadRequest { Uid = uid, Fields = fields }).ToArray();
            IList<ICrudResult> srvResults = serviceLocator.Get<ICrudService>().ExecuteBatch(requests, false);

            IInfoAreaService infoAreaService = serviceLocator.GetInfoAreaService(recordInfoArea);
            var result = new BusinessObject(infoAreaService, null);
            IEnumerable<IBusinessObject> resultBOs = srvResults.Cast<CrudReadResult>().Select(readResult => readResult.Entities["Root"].BusinessObject);

            if (!resultBOs.Any())
            {
                return;
            }

            foreach (int fieldId in resultBOs.First().FieldIds)
            {
                string currentValue;

                if (resultBOs.Select(bo => bo.Get(fieldId)).AllEqual(out currentValue))
                {
                    result.Set(fieldId, currentValue);
                }
            }

            result.Feed(writer);
        }

        /// <summary>
        /// Executes a bulk update of records matching the provided criteria.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="options">The options.</param>
        [ChannelMethod]
        public void BulkUpdate(IChannelWriter writer, [NotNull] BulkUpdateOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            ISchedulerService scheduler = Services.Get<ISchedulerService>();

            IFormatsService format = Services.Get<IFormatsService>();
            IFormatContents<DefaultValuesFormatBody> valuesFormat = format.CreateContents<DefaultValuesFormatBody>(FormatType.DefaultValues);

            IInfoAreaService infoArea = Services.GetInfoAreaService(options.InfoAreaId);

            IEnumerable<FieldAndValue> fieldAndValues = options.Changes.Select(c => new FieldAndValue { FieldId = infoArea.ToFieldId(c.Field), Value = c.Value });
            valuesFormat.Body.SetValues(Services, options.InfoAreaId.ToBaseInfoAreaId(), fieldAndValues);

            if (update.Lib.ComponentModel.Application.IsEnterpriseVersion)
            {
                options.DisableConfigurationAssignmentObserver = true;
            }

            scheduler.ScheduleBulkUpdate(this.GetQuery(options), format.BuildFormatXml(valuesFormat)).Uid.Feed(writer);
        }

        /// <summary>
        /// Executes a bulk delete of records matching the provided criteria.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="options">The options.</param>
        [ChannelMethod]
        public void BulkDelete(IChannelWriter writer, [NotNull] BulkDeleteOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            ISchedulerService scheduler = Services.Get<ISchedulerService>();

            IQueryCommand cmd = this.GetQuery(options);
            scheduler.ScheduleBulkDelete(cmd, options.DeletionType).Uid.Feed(writer);
        }

        /// <summary>
        /// Gets record uids of records linked to the specified record.
        /// </summary>
        /// <param name="uid">The uid of the record.</param>
        /// <param name="linkNames">An optional list of link ids or names. Use 'null' to return all links.</param>
        /// <returns>An array of record uids.</returns>
        [ChannelMethod]
        public IList<LinkRecordUid> GetLinks(RecordUid uid, [CanBeNull] string[] linkNames)
        {
            IList<LinkRecordUid> retVal = null;
            update.Lib.Contracts.Services.IServiceLocator serviceLocator = this.Services;

            if (linkNames == null)
            {
                var viewsCmd = serviceLocator.Get<IViewService>().CreateCommand<IBuildExpandViewCommand>();
                viewsCmd.Options = new BuildExpandViewOptions
                {
                    Uid = uid,
                    IncludeParentLinks = true,
                    IncludeBreadCrumbTrail = false,
                    IncludeConditionalRights = false,
                    IncludeTableCaption = false,
                    IncludeTriggers = false,
                    IncludeValueExtras = false,
                    IncludeValues = false
                };

                viewsCmd.Execute();
                ExpandView data = viewsCmd.Results;

                if (data.ParentLinks != null)
                {
                    retVal = data.ParentLinks.Where(l => l.Uid.IsValid).Select(l => new LinkRecordUid(l.Uid, l.LinkId)).ToList();
                }
            }
            else
            {
                retVal = new List<LinkRecordUid>();
                IInfoAreaService infoAreaService = serviceLocator.GetInfoAreaService(uid.InfoAreaId);
                foreach (string orgLinkName in linkNames)
                {
                    if (!string.IsNullOrEmpty(orgLinkName))
                    {
                        string linkName = orgLinkName;
                        if (!linkName.StartsWith("$"))
                        {
                            linkName = "$Link[" + linkName + "]";
                        }

                        RecordUid recordUid = infoAreaService.GetLinkedRecord(uid, linkName);

                        if (recordUid.IsValid)
                        {
                            int linkId;
                            if (!DefaultLinkBuilder.TryParseLinkId(linkName, out linkId))
                            {
                                linkId = -1;
                            }

                            retVal.Add(new LinkRecordUid(recordUid, linkId));
                        }
                    }
                }
            }

            return retVal;
        }

        private IQueryCommand GetQuery(BuildListViewOptions options)
        {
            IBuildListViewCommand viewCmd = this.Services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
            viewCmd.Options = options;
            viewCmd.PreExecute += (sender, args) => args.ControlFlow = update.Crm.Contracts.Events.EventControlFlow.Skip;

            return viewCmd.Execute().Query;
        }

        /// <summary>
        /// Gets options for the method <see cref="BusinessObjectsChannel.Copy"/>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class CopyOptions
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="BusinessObjectsChannel.CopyOptions"/> class.
            /// </summary>
            public CopyOptions()
            {
                this.Recursive = true;
            }

            /// <summary>
            /// Gets or sets partner roles to copy.
            /// </summary>
            public RecordId[] PartnerRoleRecordIds { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the group and role links should be copied as well.
            /// Defaults to true.
            /// </summary>
            public bool Recursive { get; set; }
        }

        /// <summary>
        /// Gets options for bulk deletes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class BulkDeleteOptions : BuildListViewOptions
        {
            /// <summary>
            /// Gets or sets the type of deletion to execute. 
            /// Only tasks are deleted if not specified or "null".
            /// </summary>
            public update.Crm.Contracts.Services.BulkDeletionType DeletionType { get; set; }
        }

        /// <summary>
        /// Gets options for bulk updates.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class BulkUpdateOptions : BuildListViewOptions
        {
            /// <summary>
            /// Gets or sets the changes to apply to the records.
            /// </summary>
            public CrudChannel.CrudWriteField[] Changes { get; set; }
        }

        /// <summary>
        /// Gets options for the duplicate command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class DuplicateOptions
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="BusinessObjectsChannel.DuplicateOptions"/> class.
            /// </summary>
            public DuplicateOptions()
            {
                this.IgnoreLinkMode = DuplicateIgnoreLinkMode.None;
            }

            /// <summary>
            /// Gets or sets the uid of the record to duplicate.
            /// </summary>
            public RecordUid Uid { get; set; }

            /// <summary>
            /// Gets or sets names of fields that should not be copied.
            /// </summary>
            public string[] IgnoreFields { get; set; }

            /// <summary>
            /// Gets or sets a value indicating which links should not be copied, this takes precedence over "IgnoreCustomLinks".
            /// Default setting is <see cref="DuplicateIgnoreLinkMode.None"/>.
            /// </summary>
            public DuplicateIgnoreLinkMode IgnoreLinkMode { get; set; }

            /// <summary>
            /// Gets or sets ids of links that should not be copied.
            /// </summary>
            public update.Crm.Contracts.InfoAreaServices.DuplicateIgnoreCustomLink[] IgnoreCustomLinks { get; set; }
        }
    }
}
