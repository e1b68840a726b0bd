/*
 * Builds button units from configuration entities, resolving image, label, menu, action and an
 * optional query-state menu. A build that cannot be completed returns null. Name lookups either
 * use the caller's scope or a fixed this-or-parent scope with only a process state, and both end
 * in the private builder. That builder passes the button's own state and the outer state down to
 * menu and action building. GetDependentUnits collects the menu, text, image and action references
 * of a built button.
 */
namespace update.Configuration.UnitServices
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Entities;
	using update.Configuration.Extensions;
	using update.Configuration.Lib;
	using update.Configuration.Units;
	using Button = update.Configuration.Contracts.Button;
	using MenuItem = update.Configuration.Contracts.MenuItem;

	[UnitService(typeof(IButtonService), typeof(Button), UnitType.Button)]
	internal sealed class ButtonService : UnitServiceBase<Button>, IButtonService
	{
		/// <summary>
		/// Fixed this-or-parent scope for callers that hold only a process state and no lookup
		/// options.
		/// </summary>
		private static readonly EntityLookupOptions<Entities.Button> _defaultButtonCommandLookupOptions = new EntityLookupOptions<Entities.Button>(EntityLookupScope.ThisOrParentConfiguration, default(CachePolicy));

		public ButtonService()
			: base(UnitType.Button)
		{
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.Button> entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.Button>();
			IEnumerable<Entities.Button> entities = EntityHierarchy.GetEntities<Entities.Button>(this.Configuration, entityLookupOptions);
			return this.NamesToUids(entities.Select(e => e.Name));
		}

		public override IEnumerable<Button> GetUnits(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.Button> entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.Button>();
			// Deferred query; lookupOptions is converted to the outer ProcessState, and a button
			// that cannot be built shows up as null in the sequence because select does not
			// filter.
			return from e in EntityHierarchy.GetEntities<Entities.Button>(this.Configuration, entityLookupOptions)
				   select ButtonService.BuildButton(this, e, (ProcessState)lookupOptions);
		}

		public override Button GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return ButtonService.BuildButton(this, unitName.UnitName, scope);
		}

		public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
		{
			Button button = unit as Button;
			if (button == null)
			{
				// A unit that is not already a built button is looked up by name; an unknown name
				// yields null.
				button = this.GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
				if (button == null)
				{
					return null;
				}
			}

			Units.UnitNameCollection names = new UnitNameCollection();

			UnitServiceTools.AddDependentMenu(names, button.MenuLabel);
			UnitServiceTools.AddDependentText(this.Configuration, names, button.Label);
			UnitServiceTools.AddDependentImage(names, button.Image);

			UnitServiceTools.AddDependentAction(names, button.Action);

			return names;
		}

		internal static Button BuildButton(UnitServiceBase units, string buttonName, UnitLookupOptions scope)
		{
			EntityLookupOptions<Entities.Button> entityLookupOptions = scope.ToEntityLookupOptions<Entities.Button>();
			Entities.Button entity;
			if (!EntityHierarchy.TryGetByName(units.Configuration, buttonName, entityLookupOptions, out entity))
			{
				return null;
			}

			// The scope's state becomes the outer state for building the menu and action.
			return ButtonService.BuildButton(units, entity, scope.State);
		}

		internal static Button BuildButton(UnitServiceBase units, string buttonName, ProcessState outerState)
		{
			Entities.Button entity;
			if (!EntityHierarchy.TryGetByName(units.Configuration, buttonName, _defaultButtonCommandLookupOptions, out entity))
			{
				return null;
			}

			return ButtonService.BuildButton(units, entity, outerState);
		}

		private static Button BuildButton(UnitServiceBase units, Entities.Button entity, ProcessState outerState)
		{
			IConfiguration config = units.Configuration;

			// The entity's own state, worked out with the services; an uninstalled button is
			// dropped at once.
			ProcessState buttonState = entity.GetEntityState(units.Services);
			if (buttonState == ProcessState.Uninstalled)
			{
				return null;
			}

			Button result = new Button
			{
				Image = ImageService.BuildImage(config, entity.ImageName),
				UnitId = entity.Id,
				Name = entity.Name,
				InfoAreaId = string.Empty,
				Label = config.BuildTextEntry(entity.TextGroupId, entity.TextId),
				MenuLabel = entity.MenuName,
				Flags = (ButtonFlags)entity.Flags,
				HotKey = entity.HotKey,
				Description = entity.Description,
				HelpText = config.BuildTextEntry(entity.HelpTextGroupId, entity.HelpTextId)
			};
			result.Init(config, UnitType.Button, entity.Id, entity.Name, string.Empty, entity.ConfigId);

			if (!string.IsNullOrEmpty(result.MenuLabel))
			{
				// If the named menu cannot be built, the whole button is dropped, not just its
				// menu.
				result.Menu = MenuItemService.BuildMenuItem(units, result.MenuLabel, buttonState, outerState);
				if (result.Menu == null)
				{
					// Abort button because menu item can not be built.
					return null;
				}
			}
			// A menu that carries an action overrides the button's own ActionId and also supplies
			// InfoAreaId; otherwise a non-negative ActionId builds the action from the button's
			// and the outer state.
			if (result.Menu != null && result.Menu.Action != null)
			{
				// Use button menu action instead of button action.
				result.Action = result.Menu.Action;
				result.InfoAreaId = result.Menu.InfoAreaId;
			}
			else if (entity.ActionId >= 0)
			{
				Contracts.Action buttonAction = ActionTools.BuildActionUnit(config, entity.ActionId, buttonState, outerState);
				// An uninstalled action drops the button; a null action is kept and left to
				// IsSupported to judge.
				if (buttonAction != null && buttonAction.State == ProcessState.Uninstalled)
				{
					// Abort button because action is uninstalled
					return null;
				}

				result.Action = buttonAction;
			}

			// Every path reaches this check, including buttons with no action, and its result
			// decides whether the button is returned.
			if (!ActionTools.IsSupported(units.Services, result.Action))
			{
				// Abort button because action is not supported
				return null;
			}

			// The query-state menu is optional: if it cannot be built or its action is
			// unsupported, QueryStateAction stays unset but the button is still returned, and
			// QueryStateMenuName is recorded either way.
			if (!string.IsNullOrEmpty(entity.QueryStateMenuName))
			{
				result.QueryStateMenuName = entity.QueryStateMenuName;
				MenuItem queryStateMenu = MenuItemService.BuildMenuItem(units, entity.QueryStateMenuName, buttonState, outerState);
				if (queryStateMenu != null && ActionTools.IsSupported(units.Services, queryStateMenu.Action))
				{
					if (queryStateMenu.Action != null)
					{
						// The menu item's name is copied onto its action before the action is
						// stored as QueryStateAction.
						queryStateMenu.Action.Name = queryStateMenu.Name;
					}
					result.QueryStateAction = queryStateMenu.Action;
				}
			}

			return result;
		}
	}
}
