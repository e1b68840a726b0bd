/*
 * Provides HTML helpers for the mobile views: buttons and links with btn classes, icon-font or
 * sprite images, widget and data attributes, hidden shims, template selection for expand fields,
 * and tile containers. BeginTile returns a TileWrapper that writes two opening divs straight to
 * the view writer when it is created and both closing divs when it is disposed, so the tile body
 * must be rendered inside a using block. UniqueId draws from one counter shared by every request.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Lib;
using update.Crm.Contracts;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models;
using update.Mobile.Models.Expand;
using update.Mobile.Models.Fields;
using update.Mobile.Models.Tiles;
using update.Mobile.Web.Controllers;
using update.Mobile.Web.Lib;
using update.Web.Base.Extensions;
using update.Web.Base.Fonts;
using update.Web.Mvc.Extensions;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Web.Extensions
{
	/// <summary>
	/// שיטות הרחבה של HtmlHelper.
	/// </summary>
	public static class HtmlHelperExtensions
	{
		public static HtmlString MobileStyles(this HtmlHelper helper, IEnumerable<string> styles = null)
		{
			return helper.Styles("u8.mobile.css", styles);
		}

		public static HtmlString MobileButton(this HtmlHelper helper, string text, string url, string style = null)
		{
			// Builds the element by hand: style 'primary' gives class 'btn btn-primary', and a URL
			// is embedded as a rest: action holding a JSON object, escaped for JavaScript and then
			// attribute-encoded.
			var button = new StringBuilder("<button class=\"btn", 128);
			if (!string.IsNullOrEmpty(style))
			{
				button.Append(" btn-");
				button.Append(style);
			}

			button.Append("\"");
			if (!string.IsNullOrEmpty(url))
			{
				var action = @"rest:{""url"":""" + url.ToJavaScript() + @"""}";

				button.Append(" data-action=\"");
				button.Append(helper.AttributeEncode(action));
				button.Append("\"");
			}

			button.Append(">");
			button.Append(helper.Encode(text));
			button.Append("</button>");
			return new HtmlString(button.ToString());
		}

		public static HtmlString MobileLinkButton(this HtmlHelper helper, string text, string url, string style = null, string target = null)
		{
			// Uses the same class rule as MobileButton, but the URL becomes a plain href and an
			// optional target is added.
			var button = new StringBuilder("<a class=\"btn", 128);
			if (!string.IsNullOrEmpty(style))
			{
				button.Append(" btn-");
				button.Append(style);
			}

			button.Append("\"");
			if (!string.IsNullOrEmpty(url))
			{
				button.Append(" href=\"");
				button.Append(helper.AttributeEncode(url));
				button.Append("\"");
			}

			if (!string.IsNullOrEmpty(target))
			{
				button.Append(" target=\"");
				button.Append(helper.AttributeEncode(target));
				button.Append("\"");
			}

			button.Append(">");
			button.Append(helper.Encode(text));
			button.Append("</a>");
			return new HtmlString(button.ToString());
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static HtmlString Image(this HtmlHelper helper, string name, string className = null)
		{
			if (string.IsNullOrEmpty(name))
			{
				return new HtmlString(string.Empty);
			}

			// A name known to the icon font renders its glyph inside a fnt span. Otherwise a name
			// containing a dot is turned into a sprite class, and a bare name gets the u8-img-
			// prefix once, so 'star' and 'u8-img-star' give the same class.
			var icon = IconFont.GetIconOrDefault(name);
			if (icon != null)
			{
				return new HtmlString(@"<span class=""fnt" + (className != null ? " " + className : string.Empty) + @""">" + icon + @"</span>");
			}

			if (name.IndexOf(".", StringComparison.Ordinal) >= 0)
			{
				name = Styles.ImageNameToCssSpriteName(name, "u8-img-");
			}
			else if (!name.StartsWith("u8-img-"))
			{
				name = "u8-img-" + name;
			}

			return new HtmlString("<span class=\"img " + helper.AttributeEncode(name) + "\"></span>");
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static string ActionTarget(this HtmlHelper helper, UrlAction action)
		{
			return action == null ? null : action.Target;
		}

		public static IDisposable BeginTile(this HtmlHelper helper, ITile tile, string className = null)
		{
			return new TileWrapper(helper, tile, className, null);
		}

		public static IDisposable BeginTile(this HtmlHelper helper, ITile tile, string className, string tileId)
		{
			return new TileWrapper(helper, tile, className, tileId);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static string Text(this HtmlHelper helper, string textId)
		{
			// Returns null when the current session has no configuration session; otherwise the
			// text is looked up by id in its configuration.
			var configuration = Session.Current.TryGet<IConfigurationSession>();
			return configuration == null
				? null
				: TextTools.GetString(configuration.Configuration, textId);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static string ActionAttribute(this HtmlHelper helper, string action, object data)
		{
			if (action == null)
			{
				return null;
			}

			var value = action;
			if (data != null)
			{
				// With data the value reads action, a colon and then the data's JSON; without data
				// it is just the action name.
				value = value + ":" + data.ToJson();
			}

			return value;
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static string UniqueId(this HtmlHelper helper)
		{
			return UniqueIdGenerator.Next();
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static HtmlString Shim(this HtmlHelper helper, string url, bool weak, string className)
		{
			var div = new TagBuilder("div");
			div.AddCssClass("shim");
			// The shim stays hidden and carries a View widget pointing at the URL; weak only adds
			// data-weak=true.
			div.Attributes["data-widget"] = "View:" + url;
			if (weak)
			{
				div.Attributes["data-weak"] = "true";
			}

			div.MergeAttribute("style", "display:none");
			if (className != null)
			{
				div.AddCssClass(className);
			}

			return new HtmlString(div.ToString());
		}

		public static HtmlString OriginalValueAttr(this HtmlHelper helper, FieldAndValue<string> field)
		{
			return OriginalValueAttr(helper, field.EmitAsOriginalValue, field.Value);
		}

		public static HtmlString OriginalValueAttr(this HtmlHelper helper, FieldAndValue<CatalogField> field)
		{
			return OriginalValueAttr(helper, field.EmitAsOriginalValue, ((CatalogFieldValue)field.Value).Uid.ToString());
		}

		public static HtmlString OriginalValueAttr(this HtmlHelper helper, FieldAndValue<bool> field)
		{
			return OriginalValueAttr(helper, field.EmitAsOriginalValue, field.Value.ToString());
		}

		private static HtmlString OriginalValueAttr(HtmlHelper helper, bool emit, string value)
		{
			// Emits nothing unless the field asks for its original value; Attr then yields null
			// for a null value.
			if (!emit)
			{
				return new HtmlString(string.Empty);
			}

			return helper.Attr("data-originalValue", value);
		}

		public static HtmlString Attr(this HtmlHelper helper, string name, string value)
		{
			// A null value yields null rather than an empty attribute; only the value is encoded,
			// and the name is written as given.
			return value == null
				? null
				: new HtmlString(name + @"=""" + helper.AttributeEncode(value) + @"""");
		}

		public static HtmlString WidgetAttr(this HtmlHelper helper, string name, object options = null)
		{
			// Null options give data-widget="name", a string is appended after a colon as is, and
			// any other object is appended as JSON; the whole value is attribute-encoded.
			return options == null
				? new HtmlString(@"data-widget=""" + helper.AttributeEncode(name) + @"""")
				: options is string
					? new HtmlString(@"data-widget=""" + helper.AttributeEncode(name + ":" + (string)options) + @"""")
					: new HtmlString(@"data-widget=""" + helper.AttributeEncode(name + ":" + options.ToJson()) + @"""");
		}

		public static MvcHtmlString For(this HtmlHelper<ExpandFieldPanel> helper, Field field)
		{
			// The UIHint picks the template: null or a bare 'Display:' renders nothing,
			// 'Display:X' strips the prefix and renders display template X, and any other hint
			// renders the editor template of that name. The stripped hint is written back into the
			// field, so a second call on the same field renders an editor.
			if (field.UIHint == null)
			{
				return null;
			}

			if (field.UIHint.StartsWith("Display:"))
			{
				if ("Display:" == field.UIHint)
				{
					return null;
				}

				field.UIHint = field.UIHint.Substring("Display:".Length, field.UIHint.Length - "Display:".Length);
				return helper.DisplayFor(m => field, field.UIHint);
			}

			return helper.EditorFor(m => field, field.UIHint);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static MvcHtmlString FormatEmphasized(this HtmlHelper helper, string format, string[] values)
		{
			// The format is HTML-encoded and each value is encoded and wrapped in em, so only the
			// inserted em tags reach the page as markup. Null values act as an empty array, which
			// throws if the format has placeholders.
			format = HttpUtility.HtmlEncode(format);
			values = values ?? new string[0];
			var emphasizedValues = values.Select(v => string.Format(CultureInfo.InvariantCulture, "<em>{0}</em>", HttpUtility.HtmlEncode(v))).ToArray();
			return new MvcHtmlString(string.Format(CultureInfo.InvariantCulture, format, emphasizedValues));
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "helper")]
		public static HtmlString HiddenLink(this HtmlHelper helper, LinkRecordUid link)
		{
			return new HtmlString(@"<input type=""hidden"" name=""links"" value=""" + link + @""" data-link=""" + link.InfoAreaId + "/" + link.LinkId + @""" >");
		}

		private static class UniqueIdGenerator
		{
			/// <summary>
			/// Shared by all threads; Interlocked.Increment keeps each id distinct, and because the
			/// first increment returns 2 the first id is _c2.
			/// </summary>
			private static long _id = 1;

			public static string Next()
			{
				var id = System.Threading.Interlocked.Increment(ref _id);
				return "_c" + id;
			}
		}

		private sealed class TileWrapper : IDisposable
		{
			private readonly HtmlHelper _helper;
			private bool _isDisposed;

			public TileWrapper(HtmlHelper htmlHelper, ITile tile, string className, string tileId)
			{
				_helper = htmlHelper;
				var div = new TagBuilder("div");
				// A positive width adds a Bootstrap column class plus col to the outer div; zero
				// or less leaves it without column sizing.
				if (tile.Width > 0)
				{
					div.AddCssClass(Bootstrap.Col(tile.Width));
					div.AddCssClass("col");
				}

				if (!string.IsNullOrEmpty(tileId))
				{
					div.Attributes.Add("tile-id", tileId);
				}

				// A shim tile gets a View widget pointing at the tiles/tile route for its name and
				// action, grouped as tiles.
				var shim = tile as ShimTile;
				if (shim != null)
				{
					var urlHelper = new UrlHelper(htmlHelper.ViewContext.RequestContext);
					div.Attributes["data-widget"] = "View:" + urlHelper.MobileTile(shim.Name, shim.Action);
					div.AddCssClass("shim");
					div.Attributes["data-group"] = "tiles";
				}

				var writer = _helper.ViewContext.Writer;
				writer.Write(div.ToString(TagRenderMode.StartTag));
				var innerDiv = new TagBuilder("div");
				innerDiv.AddCssClass("u8-tile");
				if (className != null)
				{
					innerDiv.AddCssClass(className);
				}

				if (tile.Style != null)
				{
					// A color style sets the background with a contrasting text color; anything
					// else is used as a CSS class.
					if (Styles.IsColor(tile.Style))
					{
						var style = string.Format(CultureInfo.InvariantCulture, "background-color:{0}; color:{1}", tile.Style, Styles.GetContrastingColor(tile.Style));
						innerDiv.MergeAttribute("style", style);
					}
					else
					{
						innerDiv.AddCssClass(tile.Style);
					}
				}

				writer.Write(innerDiv.ToString(TagRenderMode.StartTag));
			}

			public void Dispose()
			{
				// The guard stops a second Dispose from writing extra closing divs; the two writes
				// match the outer and inner start tags written by the constructor.
				if (_isDisposed)
				{
					return;
				}

				_helper.ViewContext.Writer.Write("</div>");
				_helper.ViewContext.Writer.Write("</div>");
				_isDisposed = true;
				GC.SuppressFinalize(this);
			}
		}
	}
}
