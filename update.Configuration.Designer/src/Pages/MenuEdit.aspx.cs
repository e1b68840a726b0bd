/*
 * Builds the menu edit page: on load it finds one menu item, either by numeric id or, failing
 * that, by name within the session's configuration hierarchy, and sets the page title from the
 * result. When the menu belongs to the page's own configuration, a package context is set as well.
 * WriteScripts then writes a JSON model of the menu and its surroundings: parent entries, owning
 * configuration name, the menus, expands, search-and-lists, tree views and buttons that reference
 * it by name, a list of candidate menus, and the document group names. WriteScripts relies on
 * _menu and _menuDao from OnLoad and writes nothing when no menu was found. It creates _textDao
 * itself, before WriteMenuScript needs it.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Designer.Channels;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using MenuItem = update.Configuration.Entities.MenuItem;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Содержит логику страницы редактирования меню
    /// </summary>
    public partial class MenuEdit : DesignerPage
    {
        /// <summary>
        /// Объект меню
        /// </summary>
        private MenuItem _menu;

        /// <summary>
        /// Объект DAO для работы с меню
        /// </summary>
        private MenuItemDao _menuDao;

        /// <summary>
        /// Объект DAO для работы с текстовыми ресурсами
        /// </summary>
        private TextGroupDao _textDao;

        /// <summary>
        /// Обработчик загрузки страницы
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );
            _menuDao = CreateDao<MenuItemDao>();

            // Загружает объект меню, поиск осуществляется по ID или имени меню
            // ID меню передаётся в качестве параметра запроса "id"
            // Имя меню передаётся в качестве параметра запроса "name"
            int menuId = Request.QueryString.GetInt32( "id", -1 );
            // The id parameter defaults to -1 when absent, so only a supplied non-negative id
            // triggers a lookup by id.
            if ( menuId >= 0 )
                _menu = _menuDao.ReadById( menuId );
            // The name lookup runs when no id was given or when the id matched no menu.
            if ( _menu == null )
            {
                string menuKey = Request.QueryString.Get( "name" );
                if ( !String.IsNullOrEmpty( menuKey ) )
                    _menu = _menuDao.ReadByName( Session.ConfigurationHierarchy, menuKey );
            }

            if ( _menu == null )
                PageTitle = "Menu does not exist";
            else
            {
                PageTitle = "Menu '" + _menu.Name + "'";

                string configurationName = String.Empty;
                // configurationName stays empty for a menu inherited from another configuration,
                // so no PackageContext is set for it below.
                if ( _menu.ConfigId == ConfigId )
                    configurationName = _menu.Name;

                //Для работы зипования канала обменяем свойство LastModifyTime и OverrideMissedChanges
                _menu.LastModifyTime = Channel.GetLastModifyTime( _menu.Id, "MenuItem" );
                _menu.OverrideMissedChanges = false;

                if ( !String.IsNullOrEmpty( configurationName ) )
                    PackageContext = new PackageContext { UnitType = UnitType.Menu, Name = configurationName, ConfigId = _menu.ConfigId };

            }
        }

        /// <summary>
        /// Выводит JavaScript-код, который инициализирует модель страницы
        /// </summary>
        protected void WriteScripts()
        {
            // Without a loaded menu no script is written at all, so the page gets no model
            // variable.
            if ( _menu == null )
                return;

            using ( var jw = new JsonWriter( Response.Output ) { EmitRootAsVar = true } )
            {
                // The same hierarchy object scopes every lookup below, so all lists come from the
                // configurations visible in this session.
                var hierarchy = (ConfigData) Session.ConfigurationHierarchy;

                jw.WriteElementStart( "model" );
                ChannelTools.Serialize( jw, "menu", _menu );

                jw.Write( "isAction", _menuDao.IsAction( _menu.Id ) );

                var parentEntries = _menuDao.FindParentEntries( hierarchy, _menu.Id );
                ChannelTools.Serialize( jw, "parentEntries", parentEntries );

                var configDao = CreateDao<ConfigurationInfoDao>();
                ConfigurationInfo config;
                // configName is written only when the menu's configuration is found in the
                // hierarchy, so the client must allow it to be missing.
                if ( configDao.Find( hierarchy ).TryGetById( _menu.ConfigId, out config ) )
                    jw.Write( "configName", config.Name );

                #region References

                jw.WriteElementStart( "references" );
                // Referencing objects are found by the menu's name, not its id, so every object
                // type below is matched on that same name.
                var menus = _menuDao.FindReferencingMenus( hierarchy, _menu.Name );
                ChannelTools.Serialize( jw, "menus", menus );

                var expandDao = CreateDao<ExpandDao>();
                var expands = expandDao.FindByReferencedMenu( hierarchy, _menu.Name );
                ChannelTools.Serialize( jw, "expands", expands );

                var searchDao = CreateDao<SearchAndListDao>();
                var searchAndList = searchDao.FindByReferencedMenu( hierarchy, _menu.Name );
                ChannelTools.Serialize( jw, "searchAndLists", searchAndList );

                var treeViewDao = CreateDao<TreeViewDao>();
                var treeViews = treeViewDao.FindByReferencedMenu( hierarchy, _menu.Name );
                ChannelTools.Serialize( jw, "treeViews", treeViews );

                var buttonDao = CreateDao<ButtonDao>();
                var buttons = buttonDao.FindByReferencedMenu( hierarchy, _menu.Name );
                ChannelTools.Serialize( jw, "buttons", buttons );
                jw.WriteElementEnd(); //references

                #endregion

                #region AllMenus

                // Выключателем выступает значение isApplicationMenu
                MenuItemType mit = _menu.IsApplicationMenu ? MenuItemType.Application : MenuItemType.Action;
                // The menu's kind decides which pair of types is listed: an application menu gives
                // Application plus ApplicationAction, any other gives Action plus ContextAction.
                var menuList1 = _menuDao.FindDistinctByType( hierarchy, mit );

                MenuItemType mit2 = mit == MenuItemType.Application ? MenuItemType.ApplicationAction : MenuItemType.ContextAction;
                var menuList2 = _menuDao.FindDistinctByType( hierarchy, mit2 );

                // _textDao must exist before WriteMenuScript runs, because that method reads
                // display texts through it.
                _textDao = CreateDao<TextGroupDao>();

                jw.WriteArrayStart("allMenus");

                if (menuList1 != null)
                    foreach ( var menu in menuList1 )
                    {
                        // The edited menu is left out of the first list by name comparison; the
                        // second list is written unfiltered.
                        if ( menu.Name != _menu.Name )
                            WriteMenuScript( jw, menu, hierarchy, false );
                    }

                if ( menuList2 != null )
                    foreach ( var menu in menuList2 )
                        WriteMenuScript( jw, menu, hierarchy, true );

                jw.WriteArrayEnd(); //allMenus

                #endregion

                #region DocumentGroups

                var documentGroupDao = CreateDao<DocumentGroupDao>();
                var groupNames = documentGroupDao.FindNames( hierarchy );
                jw.WriteArrayStart( "documentGroups" );
                // Each group name is written as both key and text, giving the client a simple
                // key/text option list.
                foreach ( var item in groupNames )
                {
                    jw.WriteElementStart();
                    jw.Write( "key", item );
                    jw.Write( "text", item );
                    jw.WriteElementEnd();
                }
                jw.WriteArrayEnd(); //documentGroups

                #endregion

                jw.WriteElementEnd();
            }
        }

        /// <summary>
        /// Записывает JavaScript в ответ, который представляет собой описание объекта, соответствующего элементу меню menu
        /// </summary>
        private void WriteMenuScript( JsonWriter writer, MenuItem menu, IConfigAndVerticalIdHierarchy hierarchy, bool isAction )
        {
            // Writes one menu as an object with id, name, default display text, owner ids,
            // description and an entries array.
            writer.WriteElementStart();
            writer.Write("id", menu.Id);
            writer.Write("name", menu.Name);

            writer.Write("displayText", _textDao.ReadDefaultTextById(menu.TextGroupId, menu.TextId));
            writer.Write("configId", menu.ConfigId);
            writer.Write("verticalId", menu.VerticalId);
            writer.Write("description", menu.Description);
            writer.WriteArrayStart("entries");
            // The entries array is always written but stays empty for action menus, so the second
            // list passed in with isAction true never lists entries.
            if (!isAction)
            {
                var entries = _menuDao.FindAllEntries(hierarchy, menu.Id);
                foreach (var entry in entries)
                    writer.Write(entry.MenuItemName);
            }
            writer.WriteArrayEnd(); //entries

            writer.WriteElementEnd();
        }
    }
}
