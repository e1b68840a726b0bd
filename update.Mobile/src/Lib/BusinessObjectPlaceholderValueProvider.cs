/*
 * Resolves the text for a placeholder on one business object. It first looks for a named panel in
 * a Details field control, reads that panel's fields and renders them to a single string. Failing
 * that, it asks a service registered as "RecordValueProvider/" followed by the placeholder. Field
 * controls and panel lookups are cached per instance, including null results, so repeated
 * placeholders skip the configuration lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Services;

namespace update.Mobile.Lib
{
	internal class BusinessObjectPlaceholderValueProvider : IPlaceholderValueProvider
	{
		private readonly IServiceLocator _services;
		private readonly IBusinessObject _businessObject;
		/// <summary>
		/// Keyed by menu name and by the full placeholder text respectively. Both are created on
		/// first use and may hold null entries for unknown names.
		/// </summary>
		private IDictionary<string, FieldControl> _fieldControls;
		private IDictionary<string, FieldPanel> _fieldPanels;

		public BusinessObjectPlaceholderValueProvider([NotNull] IBusinessObject businessObject)
		{
			if (businessObject == null) throw new ArgumentNullException("businessObject");
			_businessObject = businessObject;
			_services = businessObject.Session.Services;
		}

		public bool TryGetValue(string placeholder, out string value)
		{
			value = null;

			var panel = GetPlaceholderPanel(placeholder);
			if (panel != null)
			{
				// Reads the panel's fields into a map from field alias to business object. A field
				// whose alias is missing from the map gets a null object from the lookup below.
				var bos = BusinessObjects.ReadRequiredFields(panel.Fields, _businessObject);
				value = TextSpans.CreateDetailsSpans(panel.Fields, f =>
				{
					IBusinessObject bo;
					bos.TryGetValue(f.Alias, out bo);
					return bo;
				}).Deflate().AsString();
				return true;
			}

			var provider = _services.TryCreate<IRecordValueProvider>("RecordValueProvider/" + placeholder);
			// Without a registered provider the method returns false and value stays null.
			return provider != null && provider.TryGetValue(_businessObject, placeholder, out value);
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		private FieldPanel GetPlaceholderPanel(string placeholder)
		{
			FieldPanel result;

			var cacheKey = placeholder;
			if (_fieldPanels != null && _fieldPanels.TryGetValue(cacheKey, out result))
			{
				return result;
			}

			string menuName;
			// A "menu/panel" placeholder names its field control explicitly; for example,
			// "X/Address" looks for panel Address in control X. A bare name uses the
			// "<InfoAreaId>:Placeholders" control.
			var index = placeholder.IndexOf('/');
			if (index >= 0)
			{
				menuName = placeholder.Substring(0, index);
				placeholder = placeholder.Substring(index + 1);
			}
			else
			{
				menuName = _businessObject.InfoArea.InfoAreaId + ":Placeholders";
			}


			if (_fieldControls == null)
			{
				_fieldControls = new Dictionary<string, FieldControl>(StringComparer.Ordinal);
			}
			FieldControl fieldControl;
			if (!_fieldControls.TryGetValue(menuName, out fieldControl))
			{
				fieldControl = _services.Get<IUnitFactory>().GetFieldControl(menuName, FieldControlType.Details);
				_fieldControls.Add(menuName, fieldControl);
			}
			if (fieldControl == null)
				return null;

			var panels = fieldControl.Panels;
			// Panel names match case-insensitively, unlike the ordinal cache keys.
			result = panels == null ? null : panels.FirstOrDefault(p => String.Compare(p.Name, placeholder, StringComparison.OrdinalIgnoreCase) == 0);

			if (_fieldPanels == null)
			{
				_fieldPanels = new Dictionary<string, FieldPanel>(StringComparer.Ordinal);
			}
			// Stores null results too, so an unknown placeholder is not searched again. Add cannot
			// collide, because the lookup above missed this key.
			_fieldPanels.Add(cacheKey, result);
			return result;
		}
	}
}
