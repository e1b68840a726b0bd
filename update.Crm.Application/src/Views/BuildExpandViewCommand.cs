using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using FieldAndValue = update.Crm.Contracts.FieldAndValue;

namespace update.Crm.Views
{
    /// <summary>
    /// Builds the expand view of a record: its Expand unit (named by the options, else the one of the record's info area,
    /// with its alternates), the field control of the options' or the unit's field group (all fields of the info area
    /// when none is configured), one item per alias of the control ("Root" for the record, the others for the linked
    /// records of an info area and link id) with the values of their fields, and, when asked, the record's table caption,
    /// its parent links, the bread crumb trail of its parents, conditional rights and triggers. A uid without a record id
    /// (or only an expand name) builds the view of a new record of the unit's info area with the defaults and links of
    /// the options.
    /// </summary>
    internal sealed class BuildExpandViewCommand : IBuildExpandViewCommand
    {
        private readonly IServiceLocator _services;

        public BuildExpandViewCommand(IServiceLocator services)
        {
            _services = services;
        }

        public BuildExpandViewOptions Options { get; set; }

        public IBusinessObject Defaults { get; set; }

        public ExpandView Results { get; private set; }

        void ICommand.Execute()
        {
            Execute();
        }

        public ExpandView Execute()
        {
            BuildExpandViewOptions options = Options;
            if (options == null)
            {
                throw new InvalidOperationException("Failed to build expand view! Missing options.");
            }

            RecordUid uid = options.Uid;
            if (!uid.IsValid && !uid.IsNew && string.IsNullOrEmpty(options.ExpandName))
            {
                throw new ArgumentException("Failed to build expand view! Neither a record uid nor an expand name has been set.");
            }

            Expand expand = ExpandTools.GetExpandConfiguration(_services, uid, options.ExpandName);
            if (!uid.IsValid && !uid.IsNew)
            {
                uid = RecordUid.New(expand.InfoAreaId);
            }

            if (string.IsNullOrEmpty(uid.InfoAreaId))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to build expand view! The expand '{0}' names no info area.", expand.Name));
            }

            var view = new ExpandView { ExpandConfig = expand };
            view.FieldControl = GetFieldControl(uid.InfoAreaId, expand);

            IBusinessObject root = ReadRoot(uid, view.FieldControl.GetFieldIds());
            AddItems(view, root);

            if (uid.IsValid && options.IncludeTableCaption)
            {
                view.TableCaption = TableCaptionTools.Build(_services, uid, string.IsNullOrEmpty(expand.TableCaptionName) ? new string[0] : new[] { expand.TableCaptionName });
            }
            if (options.IncludeParentLinks)
            {
                view.ParentLinks = BuildParentLinks(root, expand);
            }
            if (uid.IsValid && options.IncludeBreadCrumbTrail)
            {
                view.BreadCrumbs = BuildBreadCrumbs(root, expand);
            }

            Results = view;
            return Results;
        }

        /// <summary>The control of the options' type (Details when none) of the options' field group, else of the unit's.</summary>
        private FieldControl GetFieldControl(string infoAreaId, Expand expand)
        {
            FieldControlType type = Options.FieldControlType ?? FieldControlType.None;
            if (type == FieldControlType.None)
            {
                type = FieldControlType.Details;
            }

            return FieldGroupTools.TryGetFieldControl(_services.Get<IConfigurationSession>(), type,
                       Options.FieldGroupName, expand.FieldGroupName, expand.Name, infoAreaId)
                   ?? ExpandTools.BuildAllFieldsControl(_services, infoAreaId);
        }

        /// <summary>
        /// The record with the fields of the control (only its uid without IncludeValues), or a new record with the
        /// command's defaults and the options' default values.
        /// </summary>
        private IBusinessObject ReadRoot(RecordUid uid, IEnumerable<int> fieldIds)
        {
            if (uid.IsNew)
            {
                var bo = new BusinessObject(_services, uid.InfoAreaId) { CatalogValueEncoding = CatalogValueEncoding.Code };
                if (Defaults != null)
                {
                    foreach (int fieldId in Defaults.FieldIds.Where(Defaults.IsSet))
                    {
                        bo.Set(fieldId, Defaults.Get(fieldId));
                    }
                }
                if (Options.Defaults != null)
                {
                    foreach (FieldAndValue fieldAndValue in Options.Defaults)
                    {
                        bo.Set(bo.InfoArea.ToFieldId(fieldAndValue.Field), fieldAndValue.Value);
                    }
                }
                return bo;
            }

            if (!Options.IncludeValues)
            {
                return new BusinessObject(_services, uid.InfoAreaId) { Uid = uid };
            }

            ReadFlags flags = (Options.ReadWithoutRights ? ReadFlags.IgnoreRights : ReadFlags.None)
                              | (Options.ReadDeletedRecords ? ReadFlags.ReadDeletedRecords : ReadFlags.None);
            IBusinessObject record = _services.From(uid).Select(fieldIds).AddFlags(flags).ReturnCatalogsAs(CatalogValueEncoding.Code).Execute();
            if (record == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to build expand view! The record '{0}' does not exist.", uid));
            }
            return record;
        }

        /// <summary>
        /// One item per alias of the control's fields, "Root" first; a linked record is read through the record's link
        /// to the item's info area and link id (for a new record: the options' link of that info area).
        /// </summary>
        private void AddItems(ExpandView view, IBusinessObject root)
        {
            List<FieldInfo> fields = view.FieldControl.GetFieldInfos().Where(f => f.Alias != null && f.InfoAreaId != null && f.FieldId >= 0).ToList();
            view.Items["Root"] = NewItem("Root", root.InfoArea.InfoAreaId, -1, fields);
            view.Items["Root"].BusinessObject = root;

            foreach (FieldInfo first in fields.Where(f => f.Alias != "Root"))
            {
                if (view.Items.ContainsKey(first.Alias))
                {
                    continue;
                }

                ExpandViewItem item = NewItem(first.Alias, first.InfoAreaId, first.LinkId, fields);
                view.Items[item.Alias] = item;
                if (!Options.IncludeValues)
                {
                    continue;
                }

                if (root.Uid.IsValid)
                {
                    item.BusinessObject = root.GetLinkedBusinessObject(item.InfoAreaId.FormatLinkName(item.LinkId));
                }
                else
                {
                    LinkRecordUid link = (Options.Links ?? new LinkRecordUid[0]).FirstOrDefault(l => l.InfoAreaId == item.InfoAreaId && l.IsValid);
                    item.BusinessObject = link != null ? new BusinessObject(_services, (RecordUid)link) : null;
                }

                if (item.BusinessObject != null)
                {
                    item.BusinessObject.Read(item.FieldIds);
                }
            }

            // the trigger fields depend only on the info area (the options are the same for all items)
            var triggers = new Dictionary<string, TriggerFields>();
            foreach (ExpandViewItem item in view.Items.Values)
            {
                bool isRecord = item.BusinessObject != null && item.BusinessObject.Uid.IsValid;
                if (Options.IncludeConditionalRights && isRecord)
                {
                    item.ConditionalRights = item.BusinessObject.CheckConditionalRights();
                }
                if (Options.IncludeTriggers || Options.IncludeCalculations)
                {
                    TriggerFields itemTriggers;
                    if (!triggers.TryGetValue(item.InfoAreaId, out itemTriggers))
                    {
                        triggers[item.InfoAreaId] = itemTriggers = _services.Get<IDatabaseSchema>()[item.InfoAreaId].GetTriggerFields(new GetTriggerFieldsOptions
                        {
                            IncludeRightsTriggers = Options.IncludeTriggers,
                            IncludeManagedTriggers = Options.IncludeTriggers,
                            IncludeCalculations = Options.IncludeCalculations
                        });
                    }

                    item.Triggers = itemTriggers;
                }
            }
        }

        private static ExpandViewItem NewItem(string alias, string infoAreaId, int linkId, IEnumerable<FieldInfo> fields)
        {
            List<FieldInfo> own = fields.Where(f => f.Alias == alias).ToList();
            return new ExpandViewItem
            {
                Alias = alias,
                InfoAreaId = infoAreaId,
                LinkId = linkId,
                Fields = own,
                FieldIds = own.Select(f => f.FieldId).Distinct().ToList()
            };
        }

        /// <summary>
        /// The unit's parent tables (configured) and the other parent links of the info area's schema, each with the
        /// linked record (an invalid uid when the link is empty) and its table caption; a new record has the options' links.
        /// </summary>
        private ICollection<ParentLink> BuildParentLinks(IBusinessObject root, Expand expand)
        {
            var links = new List<ParentLink>();
            if (!root.Uid.IsValid)
            {
                foreach (LinkRecordUid link in (Options.Links ?? new LinkRecordUid[0]).Where(l => l.IsValid))
                {
                    links.Add(new ParentLink { Uid = (RecordUid)link, LinkId = link.LinkId, TableCaption = TableCaptionTools.Build(_services, (RecordUid)link) });
                }
                return links;
            }

            var candidates = new List<Tuple<string, int, string, bool>>();
            foreach (ExpandParentTable parent in expand.ParentTables ?? new ExpandParentTable[0])
            {
                candidates.Add(Tuple.Create(parent.InfoAreaId, parent.LinkId, parent.TableCaptionName, true));
            }
            foreach (ILinkSchema link in root.InfoArea.Schema.GetLinkedInfoAreas(false).Where(l => l.RelationType == InfoAreaRelationType.Parent && !LinkIds.IsGenericLink(l.LinkId)))
            {
                if (!candidates.Any(c => c.Item1 == link.DestinationInfoAreaId && (c.Item2 == link.LinkId || (c.Item2 <= 0 && link.LinkId <= 0))))
                {
                    candidates.Add(Tuple.Create(link.DestinationInfoAreaId, link.LinkId, (string)null, false));
                }
            }

            foreach (Tuple<string, int, string, bool> candidate in candidates)
            {
                RecordUid linked = root.InfoArea.GetLinkedRecord(root.Uid, candidate.Item1.FormatLinkName(candidate.Item2));
                links.Add(new ParentLink
                {
                    Uid = linked,
                    LinkId = candidate.Item2,
                    IsConfigured = candidate.Item4,
                    TableCaption = linked.IsValid
                        ? TableCaptionTools.Build(_services, linked, string.IsNullOrEmpty(candidate.Item3) ? new string[0] : new[] { candidate.Item3 })
                        : null
                });
            }
            return links;
        }

        /// <summary>
        /// The record's parents, the root first and the nearest parent last: each record's parent is the record of the
        /// bread crumb link of its Expand unit (BreadCrumbInfoAreaId and BreadCrumbLinkId), else of its info area's parent
        /// link; a record met twice ends the trail.
        /// </summary>
        private ICollection<BreadCrumb> BuildBreadCrumbs(IBusinessObject root, Expand expand)
        {
            var trail = new List<BreadCrumb>();
            var seen = new HashSet<RecordUid> { root.Uid };
            RecordUid current = root.Uid;
            Expand currentExpand = expand;
            while (true)
            {
                IInfoAreaService infoArea = _services.GetInfoAreaService(current.InfoAreaId);
                string linkName;
                if (currentExpand != null && !string.IsNullOrEmpty(currentExpand.BreadCrumbInfoAreaId))
                {
                    linkName = currentExpand.BreadCrumbInfoAreaId.FormatLinkName(currentExpand.BreadCrumbLinkId);
                }
                else
                {
                    ILinkSchema parentLink = infoArea.Schema.FindParentLink(false);
                    if (parentLink == null)
                    {
                        break;
                    }
                    linkName = parentLink.DestinationInfoAreaId.FormatLinkName(parentLink.LinkId);
                }

                RecordUid parent = infoArea.GetLinkedRecord(current, linkName);
                if (!parent.IsValid || !seen.Add(parent))
                {
                    break;
                }

                string captionName = currentExpand != null ? currentExpand.BreadCrumbTableCaptionName : null;
                trail.Insert(0, new BreadCrumb
                {
                    RecordUid = parent,
                    TableCaptionName = captionName,
                    TableCaption = TableCaptionTools.Build(_services, parent, string.IsNullOrEmpty(captionName) ? new string[0] : new[] { captionName })
                });
                current = parent;
                currentExpand = ExpandTools.TryGetExpandConfiguration(_services, parent);
            }
            return trail;
        }
    }
}
