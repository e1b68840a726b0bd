/*
 * Writes a menu tree to a channel writer as a "menu" element. The first Feed call prepares Menu
 * once, in place. When filtering is on, a MenuFilter hides each item it rejects, and the tree is
 * then optimized with its structure kept. Unless IncludeActions is set, item actions are then
 * cleared, and Command-template actions survive only when IncludeCommands is set. Later Feed calls
 * reuse the prepared tree, so the properties must be set before the first call.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Crm.Configuration;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using ProcessState = update.Configuration.Contracts.ProcessState;

namespace update.Web.Channels.Feeds
{
    public class ContextMenuFeed : IChannelFeed
    {
        public ContextMenuFeed(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
            // Filtering is on by default; set EnableFilter to false before the first Feed to keep
            // every item visible.
            EnableFilter = true;
        }

        public bool IsSuperUser { get; set; }

        public bool IncludeActions { get; set; }

        public bool IncludeCommands { get; set; }

        public bool EnableFilter { get; set; }

        public MenuItem Menu { get; set; }

        public string MenuName { get; set; }

        public string InfoAreaId { get; set; }

        public ProcessState ProcessState { get; set; }

        public void Feed(IChannelWriter writer)
        {
            // The flag is set before Init runs, so Init runs at most once per instance even if it
            // throws.
            if (!_isInitialized)
            {
                _isInitialized = true;
                Init();
            }
            writer.WriteElementStart("menu");
            // infoAreaId and menuName are written only when InfoAreaId is not empty.
            if (!string.IsNullOrEmpty(InfoAreaId))
            {
                writer.Write("infoAreaId", InfoAreaId);
                writer.Write("menuName", MenuName);
            }
            if (Menu != null)
            {
                Menu.Feed(writer, "rootItem");
            }
            writer.WriteElementEnd();
        }

        private readonly IServiceLocator _services;
        private MenuFilter _filter;
        private bool _isInitialized;

        private void Init()
        {
            MenuItem rootItem = Menu;
            // With no menu there is nothing to prepare, and Feed writes an empty menu element.
            if (rootItem == null)
            {
                return;
            }

            if (EnableFilter)
            {
                _filter = new MenuFilter(_services) {AmbientInfoAreaId = InfoAreaId};
                // Without an InfoAreaId, the filter falls back to the root item's info area.
                if (string.IsNullOrEmpty(_filter.AmbientInfoAreaId) && !string.IsNullOrEmpty(rootItem.InfoAreaId))
                {
                    _filter.AmbientInfoAreaId = rootItem.InfoAreaId;
                }

                foreach (MenuItem menuItem in rootItem.ForAll())
                {
                    ApplyFilter(menuItem);
                }
            }

            rootItem.Optimize(keepStructure: true);

            // With IncludeActions set, every action stays on its item.
            if (IncludeActions)
            {
                return;
            }

            // remove action from all menu entries
            foreach (MenuItem menuItem in rootItem.ForAll())
            {
                var action = menuItem.Action;
                if (action != null)
                {
                    // With IncludeCommands false every action is cleared; with it true, only
                    // actions whose TemplateName is "Command" are kept.
                    if (!IncludeCommands || action.TemplateName != "Command")
                    {
                        menuItem.Action = null;
                    }
                }
            }
        }

        private void ApplyFilter(MenuItem menuItem)
        {
            // Rejected items are hidden by setting Visible to No, not removed from the tree.
            if (!_filter.IsMenuItemToBeIncludedInMenu(menuItem))
            {
                menuItem.Visible = TriState.No;
            }
        }
    }
}
