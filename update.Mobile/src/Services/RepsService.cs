/*
 * Serves mobile rep pickers: CreateSelector and CreateSearch both wrap the list built by
 * CreateList, and the selector also adds a header and a ghost text. CreateList turns the options
 * into a wildcard name search over reps, groups and resources. It maps each hit to an id and a
 * display text, and adds a follow-up action when more hits exist. GetRepText appends a type label
 * from the configured text table to group and resource names.
 */
using System;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Lib;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Filters;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models;
using update.Mobile.Models.Reps;
using Header = update.Mobile.Models.Header;

namespace update.Mobile.Services
{
    [Export(typeof(IRepsService), Scope = "update/Session/CrmBase")]
    internal class RepsService : IRepsService
    {
        private readonly IServiceLocator _services;

        public RepsService([NotNull]IServiceLocator services)
        {
            if (services == null) { throw new ArgumentNullException("services"); }
            _services = services;
        }

        public Reps CreateSelector(RepsOptions options)
        {
            Header topHeader = _services.Get<IHeaderService>().CreateHeader("Select");
            // When the configured Select header has no text, the info area label is used in its
            // place.
            if (string.IsNullOrEmpty(topHeader.Text))
            {
                topHeader.Text = SchemaTools.GetInfoAreaLabel(_services, "ID", true);
            }
            return new Reps(options)
            {
                GhostText = _services.Get<IConfigurationSession>().Configuration.GetString("net_core_texts", 1),
                TopHeader = topHeader,
                List = CreateList(options)
            };
        }

        public Reps CreateSearch(RepsOptions options)
        {
            return new Reps(options)
            {
                List = CreateList(options)
            };
        }

        public RepList CreateList(RepsOptions options)
        {
            // At least one kind must be selectable; if all three flags are false, this throws
            // before any search runs.
            if (!options.CanSelectReps && !options.CanSelectGroups && !options.CanSelectResources)
            {
                throw new ArgumentException("One of the following option arguments has to be true: 'CanSelectReps', 'CanSelectGroups' or 'CanSelectResources'");
            }
            // The fully qualified name picks the CRM-level rep service that runs the name search.
            var repsService = _services.Get<update.Crm.Contracts.Services.IRepsService>();
            FindRepsOptions repsOptions = new FindRepsOptions()
            {
                MaxRows = options.MaxRows,
                SkipRows = options.SkipRows
            };
            string term = options.Term;
            // A term without wildcards is wrapped for a contains match, so smi becomes *smi*.
            if (!Expressions.ContainsWildcards(term))
            {
                term = "*" + term + "*";
            }
            // Each enabled kind is OR-ed into one flag value, so reps plus groups gives Rep |
            // Groups.
            if (options.CanSelectReps)
            {
                AddRepType(repsOptions, FindRepTypes.Rep);
            }
            if (options.CanSelectGroups)
            {
                AddRepType(repsOptions, FindRepTypes.Groups);
            }
            if (options.CanSelectResources)
            {
                AddRepType(repsOptions, FindRepTypes.Resources);
            }
            IFindSkipResult<IRepDescriptorBase> repsResult = repsService.ListByName(term, repsOptions);
            // Selecting an item goes through a rep selector action that carries the caller's tag.
            UrlAction selectAction = new SelectorSelectAction("rep") { Tag = options.Tag }.ToAction();
            RepList list = new RepList
            {
                SelectAction = selectAction,
                Items = repsResult.Items.Select(rep => new RepListItem()
                {
                    RepId = rep.RepId,
                    Text = GetRepText(rep)
                }).ToList()
            };
            if (repsResult.MoreExist)
            {
                var actionOptions = new RepsOptions(options);
                // The next request skips what this one showed; SkipRows 0 with 20 items returns an
                // action starting at 20.
                actionOptions.SkipRows += list.Items.Count;
                list.MoreAction = actionOptions.ToAction("reps/more");
            }
            return list;
        }

        public string GetRepText(IRepDescriptorBase rep)
        {
            IConfiguration config = _services.Get<IConfigurationSession>().Configuration;
            string suffix = string.Empty;
            // Group is tested before resource, so a descriptor matching both gets the group label,
            // while plain reps get no suffix.
            if (rep is IRepGroupDescriptor)
            {
                suffix = " " + config.GetString("net_rep_types", 0);
            }
            else if (rep is IRepResourceDescriptor)
            {
                suffix = " " + config.GetString("net_rep_types", 1);
            }
            return rep.Name + suffix;
        }

        private static void AddRepType(FindRepsOptions options, FindRepTypes findRepType)
        {
            // The first kind set replaces the null value, and later kinds are combined into it.
            options.RepTypes = options.RepTypes.HasValue ? options.RepTypes.Value | findRepType : findRepType;
        }
    }
}
