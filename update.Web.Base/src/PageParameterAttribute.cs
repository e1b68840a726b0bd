using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Web.UI;

namespace update.Web.Base
{
	/// <summary>
	/// Marks a page property that is filled from the query string or form value of that name
	/// (the property name by default, then the deprecated name); a missing value leaves Default,
	/// and a missing required value fails the request with 400.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
	public class PageParameterAttribute : Attribute
	{
		public string Name { get; set; }

		public string DeprecatedName { get; set; }

		public object Default { get; set; }

		public bool Required { get; set; }

		public static void ParseParameters(Page page)
		{
			var request = page.Request;
			var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			foreach (var values in new[] { request.Form, request.QueryString })
			{
				foreach (var key in values.AllKeys)
				{
					if (key != null)
						parameters[key] = values[key];
				}
			}

			foreach (var property in page.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var attribute = (PageParameterAttribute)GetCustomAttribute(property, typeof(PageParameterAttribute), true);
				if (attribute == null)
					continue;

				if (attribute.Name == null)
					attribute.Name = property.Name;
				var value = attribute.Parse(parameters, attribute.Name, property.PropertyType) ?? attribute.Default;
				if (value == null)
				{
					if (attribute.Required)
						throw new HttpException(400, string.Format(CultureInfo.InvariantCulture, "The page parameter '{0}' is missing.", attribute.Name));
					continue;
				}
				property.SetValue(page, property.PropertyType.IsInstanceOfType(value) ? value : UrlEncodingTools.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
			}
		}

		/// <summary>
		/// The value of the name, else of the deprecated name, converted to the property type;
		/// null when neither is given.
		/// </summary>
		protected virtual object Parse(IDictionary<string, object> parameters, string name, Type type)
		{
			object value;
			if (!parameters.TryGetValue(name, out value) && (DeprecatedName == null || !parameters.TryGetValue(DeprecatedName, out value)))
				return null;
			return value == null ? null : UrlEncodingTools.ConvertTo((string)value, type);
		}
	}

	/// <summary>
	/// Marks a page whose [PageParameter] properties are filled before it runs.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class PageParametersAttribute : Attribute
	{
	}
}
