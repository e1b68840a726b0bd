/*
 * Resolve configured actions from a unit factory. An argument string names a menu or a button, and
 * an info area id leads to its search-and-list default action. Missing input or unknown
 * configuration items yield null instead of an exception.
 */
using System;
using update.Configuration.Contracts;
using update.Mobile.Configuration;
using Action = update.Configuration.Contracts.Action;

namespace update.Mobile.Extensions
{
	public static class UnitFactoryExtensions
	{
		public const string MobileConfigSuffix = ".small";

		public static Action GetArgumentAction(this IUnitFactory factory, string argumentValue)
		{
			if (String.IsNullOrEmpty(argumentValue)) return null;

			// A plain name or "Menu:name" looks up a menu, and "Button:name" looks up a button,
			// returning the button's menu action when it has a menu. Any other prefix returns
			// null.
			var argumentParts = argumentValue.Split(new[] {':'});
			if (argumentParts.Length == 1 || String.Equals(argumentParts[0], "Menu", StringComparison.Ordinal))
			{
				var menuName = argumentParts.Length == 1 ? argumentParts[0] : argumentParts[1];
				var menu = factory.GetMenuItem(menuName);
				if (menu != null) return menu.Action;
			}
			else if (String.Equals(argumentParts[0], "Button", StringComparison.Ordinal))
			{
				var button = factory.GetButton(argumentParts[1]);
				if (button != null)
				{
					return button.Menu != null ? button.Menu.Action : button.Action;
				}
			}
			return null;
		}

		public static Action GetDefaultAction(this IUnitFactory factory, string infoAreaId)
		{
			if (infoAreaId == null) return null;
			var searchAndList = factory.GetSearchAndList(infoAreaId);
			if (searchAndList == null)
				return null;
			return searchAndList.DefaultAction;
		}
	}
}
