/*
 * Build a tabbed index model of type T from a tab header the header service creates, by menu name
 * or by menu item, and mark one tab active.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Lib.Contracts;
using update.Mobile.Models;
using update.Mobile.Services;
using Header = update.Mobile.Models.Header;

namespace update.Mobile.Extensions
{
	public static class HeaderServiceExtensions
	{
		public static T CreateIndexWithTabs<T>(this IHeaderService service, string menuName, int tab) where T : IndexWithTabs, new()
		{
			return CreateIndexWithTabs<T>(service.CreateTabHeader(menuName), tab);
		}

		public static T CreateIndexWithTabs<T>(this IHeaderService service, MenuItem menuUnit, int tab) where T : IndexWithTabs, new()
		{
			return CreateIndexWithTabs<T>(service.CreateTabHeader(menuUnit), tab);
		}

		/// <summary>
		/// A null header yields a model with null Title and Tabs. An out-of-range tab, such as 5
		/// with three items or -1, falls back to the first item, which is flagged active inside the
		/// header's own item list.
		/// </summary>
		private static T CreateIndexWithTabs<T>(Header tabs, int tab) where T : IndexWithTabs, new()
		{
			var title = tabs != null ? tabs.Text : null;
			IList<ActionItem> items = tabs != null ? tabs.Items : null;
			if (items != null && items.Count > 0)
			{
				var tabItem = tab >= 0 && tab < items.Count ? items[tab] : items[0];
				tabItem.Active = true;
			}
			var result = new T
			{
				Title = title,
				Tabs = tabs
			};
			return result;
		}
	}
}
