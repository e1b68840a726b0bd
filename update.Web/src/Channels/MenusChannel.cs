using System;
using System.IO;
using System.Linq;
using System.Web;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Units;
using update.Crm.Base;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Configuration.Web.Extensions;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using System.Xml.Serialization;

namespace update.Web.Channels
{
    [Channel]
    public class MenusChannel : Channel
    {
        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetMenuOptions : update.Crm.Services.Lib.GetMenuOptions
        {
            public bool IncludeActions { get; set; }
            public bool IncludeCommands { get; set; }
        }

        [ChannelMethod]
        [CacheOutput(MustRevalidate = true, ClientTimeSpan = (60*60), Private = true)]
        public void GetMenu(IChannelWriter writer, string menuName, GetMenuOptions options)
        {
            options = options ?? new GetMenuOptions();

            MenuItem menu = MenuTools.GetMenu(Services, menuName, options);
            new ContextMenuFeed(this.Services)
            {
                IsSuperUser = CrmBaseSession.User.IsSuperUser,
                MenuName = menuName,
                Menu = menu,
                InfoAreaId = options.InfoAreaId,
                IncludeActions = options.IncludeActions,
                IncludeCommands = options.IncludeCommands,
                ProcessState = options.ProcessState
            }.Feed(writer);
        }

        [ChannelMethod]
        [CacheOutput(ServerTimeSpan = (60 * 60), ClientTimeSpan = (60 * 60), MustRevalidate = true, Private = true)]
        public void GetQuickSearch(IChannelWriter writer, GetQuickSearchOptions options)
        {
            var quickSearch = QuickSearchTools.GetQuickSearch(Services, options);
            if (quickSearch != null) quickSearch.Feed(writer); 
        }

        [ChannelMethod]
        [CacheOutput(ServerTimeSpan = (60 * 60), ClientTimeSpan = (60 * 60), MustRevalidate = true, Private = true)]
        public void GetDefaultAction(IChannelWriter writer, RecordUid uid, ProcessState processState)
        {
            var defaultAction = MenuTools.GetDefaultAction(Services, uid, processState);
            if (defaultAction != null) defaultAction.Feed(writer, "actionItem");
        }

        [ChannelMethod]
        [InvalidateCacheOutput(MethodName = "GetDefaultAction", ChannelType = typeof(MenusChannel))]
        [InvalidateCacheOutput(MethodName = "GetMenu", ChannelType = typeof(MenusChannel))]
        [InvalidateCacheOutput(MethodName = "GetQuickSearch", ChannelType = typeof(MenusChannel))]
        public void SaveMenu(IChannelWriter writer, String menuName, String[] childMenuNames)
        {
            var menuService = ConfigurationSession.GetUnitService<IMenuItemService>();
            var menu = menuService.GetUnit(menuName);
            menu.Children = childMenuNames.Select(cn => new MenuItem { Name = cn }).ToArray();
            menuService.UpdateUnit(menu);
            writer.Write("success", true);
        }

        [ChannelMethod]
        [InvalidateCacheOutput(MethodName = "GetDefaultAction", ChannelType = typeof(MenusChannel))]
        [InvalidateCacheOutput(MethodName = "GetMenu", ChannelType = typeof(MenusChannel))]
        [InvalidateCacheOutput(MethodName = "GetQuickSearch", ChannelType = typeof(MenusChannel))]
        public void DeleteMenu(IChannelWriter writer, String menuName)
        {
            ConfigurationSession.GetUnitService<IMenuItemService>().DeleteUnit(UnitName.Create(UnitType.MenuItem, menuName));
            writer.Write("success", true);
        }

    }
}
