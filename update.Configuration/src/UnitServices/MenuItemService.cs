/*
 * Builds menu item units from menu item entities found by name across the configuration hierarchy,
 * and serves lookup, existence checks, dependency listing and update/delete commands for them. The
 * main builder takes its properties from the first entity of the same-named set and its children
 * from the entries of every entity in that set, recursing by name. Menus with a document group
 * name instead get generated children: one item per document, using an action template named by
 * the 'Document.MailMergeAction' web configuration value. Generated entities are added to the
 * configuration's entity cache, so later builds by the same name find them there. State flows down
 * as an inner state combined with an outer state that accumulates through the recursion.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.UnitServices.Commands;
using update.Configuration.Units;
using update.Lib.Extensions;

using ActionT = update.Configuration.Contracts.Action;
using MenuItem = update.Configuration.Contracts.MenuItem;
using Document = update.Configuration.Entities.Document;
using DocumentGroup = update.Configuration.Entities.DocumentGroup;

#endregion

namespace update.Configuration.UnitServices
{
	/// <summary>
	/// Registered for the menu item unit type; all real work is done by the static builders further
	/// down, which the instance members call with this service as context.
	/// </summary>
	[UnitService(typeof (IMenuItemService), typeof (MenuItem), UnitType.MenuItem)]
	internal sealed class MenuItemService : UnitServiceBase<MenuItem>, IMenuItemService
	{
		#region IMenuItemService Members

		public MenuItemService() : base(UnitType.MenuItem)
		{
		}

		/// <summary>
		/// The external key only identifies the entity; the unit is then rebuilt by that entity's
		/// name in the same scope, so the result is the full same-named set, not only the matched
		/// entity.
		/// </summary>
		public MenuItem GetUnitByExternalKey(string externalKey, UnitLookupOptions scope)
		{
			return BuildMenuItemByExternalKey(this, externalKey, scope);
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.MenuItem> entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.MenuItem>();
			IEnumerable<Entities.MenuItem> items = EntityHierarchy.GetEntities<Entities.MenuItem>(Configuration, entityLookupOptions);
			return NamesToUids(items.Select(e => e.Name));
		}

		public override MenuItem GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			// Starts with ProcessState.Create as the inner state and uses the scope's state as the
			// outer state.
			return BuildMenuItem(this, unitName.UnitName, ProcessState.Create, scope.State, scope);
		}

		public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
		{
			// A bare unit name is resolved by rebuilding the menu across the configuration
			// hierarchy, whatever scope the caller used elsewhere.
			var menu = unit as MenuItem;
			if (menu == null)
			{
				menu = GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
				if (menu == null)
				{
					return null; // unknown menu name
				}
			}

			IConfiguration config = Configuration;
			var list = new UnitNameCollection();

			// dependency attribute list name
			if (!string.IsNullOrEmpty(menu.AttributeListName))
			{
				UnitServiceTools.AddDependentAttributeList(list, menu.AttributeListName, null);
			}

			UnitServiceTools.AddDependentText(config, list, menu.Headline);
			UnitServiceTools.AddDependentText(config, list, menu.Label);
			UnitServiceTools.AddDependentImage(list, menu.Image); // item image
			UnitServiceTools.AddDependentImage(list, menu.AlternateImage); // alternateImage
			// Sub menus are listed by name only; their own texts, images and actions are not
			// walked here.
			UnitServiceTools.AddDependentAction(list, menu.Action); // item action

			// all sub menus
			if (menu.Children != null)
			{
				foreach (MenuItem subMenu in menu.Children)
				{
					// Children are already built units, so a child whose state resolved to Delete
					// or whose action was unsupported is not listed.
					UnitServiceTools.AddDependentMenu(list, subMenu.Name);
				}
			}

			return list;
		}

		public override T CreateCommand<T>()
		{
			// Only update and delete get menu-specific commands; any other command type is left to
			// the base service. The cast through object is needed because T is an open generic
			// parameter.
			if (typeof (T) == typeof (IUpdateUnitCommand<MenuItem>))
			{
				return (T) (object) new MenuItemUpdateCommand(Services.Get<IConfigurationSession>());
			}
			if (typeof (T) == typeof (IDeleteUnitCommand))
			{
				return (T) (object) new MenuItemDeleteCommand(Services.Get<IConfigurationSession>());
			}
			return base.CreateCommand<T>();
		}

		public void UpdateUnit(MenuItem unit)
		{
			// Each command gets the current configuration session and is disposed right after
			// Execute.
			using (var command = new MenuItemUpdateCommand(Services.Get<IConfigurationSession>()))
			{
				command.Unit = unit;
				command.Execute();
			}
		}

		public void DeleteUnit(IUnitName unitName)
		{
			using (var command = new MenuItemDeleteCommand(Services.Get<IConfigurationSession>()))
			{
				command.UnitName = unitName;
				command.Execute();
			}
		}

		public override bool HasUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			List<Entities.MenuItem> menuItems = GetMenuItemsForName(Configuration, unitName.UnitName, scope).ToList();
			// CheckExistence skips building sub menus, but actions, attribute lists and document
			// menus are still built. The result is false when no entity is found, the state
			// resolves to Delete, or the action is deleted or not supported.
			return BuildMenuItem(this, menuItems, ProcessState.Create, scope.State, BuildOption.CheckExistence) != null;
		}

		#endregion

		/// <summary>
		/// Both lookups search the current configuration and then its parents; the cache policy is
		/// limited to the target configuration.
		/// </summary>
		private static readonly EntityLookupOptions<DocumentGroup> _defaultDocumentGroupLookupOptions =
			new EntityLookupOptions<DocumentGroup>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.TargetConfigurationOnly);

		private static readonly EntityLookupOptions<Entities.MenuItem> _defaultMenuItemLookupOptions =
			new EntityLookupOptions<Entities.MenuItem>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.TargetConfigurationOnly);

		/// <summary>
		/// Gets or sets a value indicating whether a document menu referring to a non-existing document group is ignored. If set to <c>false</c>
		/// then an exception is thrown if the menu has this problem. The default value is <c>false</c> which means that the exception is thrown.
		/// </summary>
		/// <value><c>true</c> if missing document groups are ignored; otherwise <c>false</c>.</value>
		public static bool IgnoreMissingDocumentGroups { get; set; }

		/// <summary>
		/// Works in one of two modes. If the entity's description starts with "document:", it is a
		/// single generated document item and only gets its action. Otherwise it is a group menu
		/// whose children are built, one per document in the group. On the early returns below,
		/// Children stays null.
		/// </summary>
		private static void BuildDocumentMenu(MenuItem unit, UnitServiceBase unitService, Entities.MenuItem entity, ProcessState state, ProcessState outerProcessState)
		{
			IConfiguration configuration = unitService.Configuration;

			unit.Children = null;

			DocumentGroup documentGroup;
			// With IgnoreMissingDocumentGroups set, a missing group does not throw; documentGroup
			// is then null, and the branches below check for that.
			if (EntityHierarchy.TryGetByName(configuration, entity.DocumentGroupName, _defaultDocumentGroupLookupOptions, out documentGroup) == false && IgnoreMissingDocumentGroups == false)
			{
				throw new ConfigurationException(String.Format(CultureInfo.InvariantCulture, "Failed to build documents menu! The document group '{0}' referenced by menu '{1}' (id={2}) does not exist.", entity.DocumentGroupName, entity.Name, entity.Id));
			}
			string descriptionX = entity.Description;
			if (descriptionX != null && descriptionX.StartsWith("document:", StringComparison.CurrentCulture))
			{
				// A single-document item whose group is missing gets neither an action nor
				// children.
				if (documentGroup == null)
				{
					return;
				}
				// For a description of "document:12", the id parsed is 12. A non-numeric remainder
				// makes int.Parse throw a FormatException.
				int documentId = int.Parse(descriptionX.Substring("document:".Length), CultureInfo.CurrentCulture);
				Document document = documentGroup.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (document == null)
				{
					throw new ConfigurationException(String.Format(CultureInfo.InvariantCulture, "Failed to build document menu item! The document #{0} referenced by menu '{1}' (id={2}) does not exist.", documentId, entity.Name, entity.Id));
				}
				ActionT action = ActionTools.BuildActionUnit(configuration, entity.ActionId, state, outerProcessState);
				if (action != null)
				{
					ReplaceDocumentArgumentPlaceholders(configuration.LanguageId, documentGroup.Name, document, action);
					unit.Action = action;
				}
				else
				{
					// If the action cannot be built, the item is kept but hidden rather than
					// removed.
					unit.Visible = 0;
				}
				return;
			}

			// The configuration must also implement IWebConfigurationValueService, or this cast
			// throws.
			string documentActionMenuName = ((IWebConfigurationValueService) configuration)["Document.MailMergeAction"];
			if (String.IsNullOrEmpty(documentActionMenuName))
			{
				throw new ConfigurationException("Failed to build documents menu! The required web configuration parameter 'Document.MailMergeAction' (defining the action for documents) has no value.");
			}

			Entities.MenuItem documentActionMenu;
			bool actionExists = EntityHierarchy.TryGetByName(configuration, documentActionMenuName, _defaultMenuItemLookupOptions, out documentActionMenu);
			if (actionExists == false)
			{
				throw new ConfigurationException(String.Format(CultureInfo.InvariantCulture, "Failed to build documents menu! The menu action for documents ('{0}') could not be loaded.", documentActionMenuName));
			}

			// An entity with a ProcessId of 0 or more takes its state from that entity, replacing
			// the incoming state. A Delete state drops the whole document menu.
			if (documentActionMenu.ProcessId >= 0)
			{
				state = documentActionMenu.GetEntityState(unitService.Services);
				if (state == ProcessState.Delete)
				{
					return;
				}
			}

			Entities.MenuItem documentMenu;
			// The entity found here is cloned below as the template for document items that have
			// no entity of their own yet.
			EntityHierarchy.TryGetByName(configuration, documentActionMenu.Name, _defaultMenuItemLookupOptions, out documentMenu);
			if (documentMenu != null && documentMenu.ProcessId >= 0)
			{
				state = documentMenu.GetEntityState(unitService.Services);
				if (state == ProcessState.Delete)
				{
					return;
				}
			}

			IEntityCollection<update.Configuration.Entities.Document> documents = (documentGroup == null)
				? null
				: documentGroup.Documents;
			// An empty array, not null, marks a group menu that could not produce any children.
			if ((documentMenu == null) || (documents == null) || (documents.Count <= 0))
			{
				unit.Children = new MenuItem[0];
				return;
			}

			// Sized to the document count; the slots of skipped documents are cut off below.
			var children = new MenuItem[documents.Count];

			// i advances only when an item is kept. It serves as both the slot index and the name
			// suffix of the next item.
			int i = 0;
			TableCache tableCache = TableCache.Current;
			var configurationx = configuration as Configuration;
			foreach (Document document in documents)
			{
				// For a group named "Offers", the first item is named "A_SingleDocument_Offers0".
				string menuItemName = "A_SingleDocument_" + documentGroup.Name + i;
				// An item already known by this name, for example from an earlier build, is
				// reused. Otherwise a synthetic entity with Id -1 is made. Its "document:"
				// description and group name send any later build by this name into the
				// single-document branch above.
				MenuItem menuItem = BuildMenuItem(unitService, menuItemName, ProcessState.Create, outerProcessState);
				if (menuItem == null)
				{
					Entities.MenuItem entityMenuItem = new Entities.MenuItem
					{
						Id = -1,
						Name = menuItemName,
						ActionId = documentActionMenu.ActionId,
						InfoAreaId = tableCache.TableIdToInfoAreaId(documentGroup.TableId),
						TextGroupId = document.TextGroupId,
						TextId = document.TextId,
						DocumentGroupName = documentGroup.Name,
						Description = "document:" + document.DocumentId,
						Visible = true,
						Entries = EntityCollection.Create<MenuEntry>()
					};
					// The cache is only updated when the configuration is the concrete
					// Configuration type.
					if (configurationx != null)
					{
						configurationx.GetEntityCache<Entities.MenuItem>().Entities.Add(entityMenuItem);
					}
					menuItem = new MenuItem
					{
						Label = TextTools.BuildTextEntry(configuration, document.TextGroupId, document.TextId),
						Name = "A_SingleDocument_" + documentGroup.Name + i,
						InfoAreaId = tableCache.TableIdToInfoAreaId(documentGroup.TableId)
					};
					((UnitBase) menuItem).UnitId = -1;
					menuItem.Visible = 1;
				}

				Entities.MenuItem menuItemEntity;
				// Each item starts from the group menu's state, which an entity with a ProcessId
				// of 0 or more overrides; a Delete state skips the document.
				ProcessState itemState = state;
				EntityHierarchy.TryGetByName(configuration, menuItem.Name, _defaultMenuItemLookupOptions, out menuItemEntity);
				if (menuItemEntity != null)
				{
					if (menuItemEntity.ProcessId >= 0)
					{
						itemState = menuItemEntity.GetEntityState(unitService.Services);
						if (itemState == ProcessState.Delete)
						{
							continue;
						}
					}
				}
				else
				{
					// No entity by this name exists, so the template is cloned, renamed, assigned
					// to the current configuration and cached, so the next lookup by this name
					// finds it.
					menuItemEntity = (Entities.MenuItem) documentMenu.Clone();
					menuItemEntity.ConfigId = ((IConfigurationInfo) configuration).Id;
					menuItemEntity.Name = menuItemName;
					if (configurationx != null)
					{
						configurationx.GetEntityCache<Entities.MenuItem>().Entities.Add(menuItemEntity);
					}
				}

				// The action comes from the found or cloned entity, and then gets this document's
				// placeholder values.
				update.Configuration.Contracts.Action action = ActionTools.BuildActionUnit(configuration, menuItemEntity.ActionId, itemState, outerProcessState);
				if (action != null)
				{
					ReplaceDocumentArgumentPlaceholders(configuration.LanguageId, documentGroup.Name, document, action);
					menuItem.Action = action;
				}
				else
				{
					menuItem.Visible = 0;
				}

				children[i++] = menuItem;
			}

			// Trims the slots left unused by skipped documents; with 3 documents and 1 skipped,
			// the array shrinks from 3 to 2.
			Array.Resize(ref children, i);
			unit.Children = children;
		}

		/// <summary>
		/// Replaces document argument place holders in the action (language dependent).
		/// </summary>
		/// <param name="languageId">The language id.</param>
		/// <param name="documentGroupName">The name of the document group.</param>
		/// <param name="document">The document.</param>
		/// <param name="action">The action.</param>
		private static void ReplaceDocumentArgumentPlaceholders(int languageId, string documentGroupName, Document document, update.Configuration.Contracts.Action action)
		{
			// The format stays null when the document has no formats or none for the
			// configuration's language, and "#format" is then passed as null.
			string format = null;
			var formats = document.Formats;
			if (formats != null)
			{
				DocumentFormat df = formats.FirstOrDefault(d => d.LanguageId == languageId);
				if (df != null)
				{
					format = df.CrmFormatName;
				}
			}
			// For group "Offers" and document 7, "#group" becomes "Offers" and "#nr" becomes "7",
			// formatted with the invariant culture.
			var placeholders = new Dictionary<String, String>
			{
				{"#group", documentGroupName},
				{"#format", format},
				{"#nr", document.DocumentId.ToString(CultureInfo.InvariantCulture)}
			};
			action.ReplaceArguments(placeholders);
		}

		internal static MenuItem BuildMenuItem(UnitServiceBase unitService, string name, ProcessState state, ProcessState outerState)
		{
			// Uses the whole configuration hierarchy as the lookup scope.
			return BuildMenuItem(unitService, name, state, outerState, UnitLookupOptions.ConfigurationHierarchy);
		}

		internal static MenuItem BuildMenuItem(UnitServiceBase unitService, string name, ProcessState state, ProcessState outerState, UnitLookupOptions scope)
		{
			List<Entities.MenuItem> entities = GetMenuItemsForName(unitService.Configuration, name, scope).ToList();
			return BuildMenuItem(unitService, entities, state, outerState, BuildOption.FullyRecursive);
		}

		/// <summary>
		/// FullyRecursive builds sub menus from the entities' entries; CheckExistence skips that
		/// step.
		/// </summary>
		private enum BuildOption
		{
			FullyRecursive,
			CheckExistence
		};

		/// <summary>
		/// Used as the predicate passed to EntityHierarchy.GetEntities when collecting same-named
		/// entities.
		/// </summary>
		internal static bool DoesNotExtendParent(Entities.MenuItem menuItem)
		{
			return menuItem.ExtendsParent == false;
		}

		internal static IEnumerable<Entities.MenuItem> GetMenuItemsForName(IConfiguration config, string menuName, UnitLookupOptions scope)
		{
			EntityLookupOptions<Entities.MenuItem> entityLookupOptions = scope.ToEntityLookupOptions<Entities.MenuItem>();
			return EntityHierarchy.GetEntities<Entities.MenuItem>(config, menuName, entityLookupOptions, DoesNotExtendParent);
		}

		private static MenuItem BuildMenuItemByExternalKey(UnitServiceBase unitService, string externalKey, UnitLookupOptions scope)
		{
			IConfiguration configuration = unitService.Configuration;
			EntityLookupOptions<Entities.MenuItem> entityLookupOptions = scope.ToEntityLookupOptions<Entities.MenuItem>();
			Entities.MenuItem entity;
			// Returns null both when the key is unknown and when the lookup succeeds with a null
			// entity.
			if (Entities.MenuItemCollection.TryGetMenuByExternalKey(configuration, externalKey, entityLookupOptions, out entity) == false)
			{
				return null; // unknown menu name
			}
			if (entity != null)
			{
				return BuildMenuItem(unitService, entity.Name, ProcessState.Create, scope.State, scope);
			}
			return null;
		}

		/// <summary>
		/// The first entity supplies every property; the others only add their entries as children.
		/// An empty or null list, or a null first entity, means the menu is not found.
		/// </summary>
		private static MenuItem BuildMenuItem(UnitServiceBase unitService, IList<Entities.MenuItem> entities, ProcessState state, ProcessState outerProcessState,
			BuildOption buildOption)
		{
			if (entities == null || entities.Count <= 0)
			{
				return null; // Not found
			}

			Entities.MenuItem entity = entities[0];
			if (entity == null)
			{
				return null; // Not found
			}

			// The caller's state is combined with the entity's own state, and a combined Delete
			// removes the menu.
			state = ProcessTools.Or(state, entity.GetEntityState(unitService.Services));
			if (state == ProcessState.Delete)
			{
				return null;
			}

			// A blank info area becomes null, and any other value is trimmed of padding.
			string infoAreaId = string.IsNullOrWhiteSpace(entity.InfoAreaId) ? null : entity.InfoAreaId.Trim(); // trim for INFOAREAID = tINFOAREA("???");
			IConfiguration configuration = unitService.Configuration;
			var unit = new MenuItem
			{
				Headline = TextTools.BuildTextEntry(configuration, entity.CaptionTextGroupId, entity.CaptionTextId),
				Name = entity.Name,
				Label = TextTools.BuildTextEntry(configuration, entity.TextGroupId, entity.TextId),
				Image = ImageService.BuildImage(configuration, entity.ImageName),
				Visible = entity.Visible
					? 1
					: 0,
				InfoAreaId = infoAreaId,
				Action = null,
				AttributeListName = entity.AttributeListName,
				AlternateImage = ImageService.BuildImage(configuration, entity.AlternateImageName),
				QuickLinkContext = entity.QuickLinkContext,
				DefaultActionMenuName = entity.DefaultActionMenuName,
				ExternalKey = entity.ExternalKey,
				ExtendsParent = entity.ExtendsParent,
				IsApplicationMenu = entity.IsApplicationMenu
			};
			UnitTools.Init(unit, configuration, UnitType.MenuItem, entity);

			// Special case: BSU mode
			if (entity.ProcessId >= 0 && string.Compare(unit.InfoAreaId, "BSU", StringComparison.OrdinalIgnoreCase) == 0)
			{
				// For entities with a ProcessId of 0 or more, the "BSU" info area is cleared only
				// when a session exists and returns roles.
				IConfigurationSession session = unitService.Services.TryGet<IConfigurationSession>();
				if (session != null && session.GetRoles() != null)
				{
					unit.InfoAreaId = null;
				}
			}
			if (!string.IsNullOrEmpty(entity.AttributeListName))
			{
				unit.AttributeList = AttributeListService.BuildAttributeList(configuration, entity.AttributeListName);
			}
			if (!String.IsNullOrEmpty(entity.DocumentGroupName))
			{
				// For document menus, the action and children come from BuildDocumentMenu, and
				// buildOption is not used, so existence checks still generate document children.
				BuildDocumentMenu(unit, unitService, entity, state, outerProcessState);
			}
			else // There are no documents
			{
				if (entity.ActionId > 0)
				{
					// A deleted or unsupported action removes the whole item. A null action leaves
					// Action null, and the unit keeps the state set by UnitTools.Init.
					ActionT action = ActionTools.BuildActionUnit(configuration, entity.ActionId, state, outerProcessState);
					if (action != null)
					{
						if (action.State == ProcessState.Delete)
						{
							return null;
						}
						if (ActionTools.IsSupported(unitService.Services, action) == false)
						{
							return null;
						}
						unit.State = action.State;
					}
					unit.Action = action;
				}
				else
				{
					// Without an action, the unit's state is the combination of its inner and
					// outer states.
					unit.State = ProcessTools.Or(state, outerProcessState);
				}
				if (buildOption == BuildOption.FullyRecursive)
				{
					// The outer state accumulates, so each level of grandchildren receives the
					// combined state of every ancestor.
					outerProcessState = ProcessTools.Or(outerProcessState, state);

					List<MenuItem> children = new List<MenuItem>();
					bool noSubItems = true;
					// Entities are walked in reverse order of the lookup result, and each entry
					// builds its child by name with the entry's own state as the inner state.
					foreach (Entities.MenuItem childEntity in entities.Reverse())
					{
						if (childEntity.Entries != null)
						{
							foreach (MenuEntry menuEntry in childEntity.Entries)
							{
								noSubItems = false;
								ProcessState childState = menuEntry.GetEntityState(unitService.Services);
								MenuItem menuItem = BuildMenuItem(unitService, menuEntry.MenuItemName, childState, outerProcessState);
								if (menuItem != null)
								{
									children.Add(menuItem);
								}
							}
						}
					}
					// ToArrayOrNull is used only when no entity had any entry. If entries existed
					// but every child was dropped, an empty array is kept.
					unit.Children = noSubItems
						? children.ToArrayOrNull()
						: children.ToArray();
				}
			}

			return unit;
		}
	}
}
