/*
 * Turns the fields of an edit expand view into named parameters. The view is either built for a
 * record to copy from, using its field group, or passed in directly. Each field's value comes from
 * the business object behind that field's alias.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data
{
	/// <summary>
	/// Extensions for <see cref="ParameterBuilder"/>.
	/// </summary>
	public static class ParameterBuilderExtensions
	{
		#region Methods

		[NotNull]
		public static IEnumerable<Parameter> Build([NotNull]this ParameterBuilder builder, [NotNull] IServiceLocator services, RecordUid copyUid, string copyFieldGroupName)
		{
			// Only edit-field data is needed, so captions, breadcrumbs, parent links, triggers,
			// conditional rights and aggregation functions are turned off.
			var cmd = services.Get<IViewService>().CreateCommand<IBuildExpandViewCommand>();
			cmd.Options = new BuildExpandViewOptions {
				FieldControlType = FieldControlType.Edit,
				FieldGroupName = copyFieldGroupName,
				Uid = copyUid,

				// Save some CPU:
				IgnoreAggregationFunctions = true,
				IncludeTableCaption = false,
				IncludeBreadCrumbTrail = false,
				IncludeParentLinks = false,
				IncludeTriggers = false,
				IncludeConditionalRights = false
			};
			return Build(builder, cmd.Execute());
		}

		[NotNull]
		public static IEnumerable<Parameter> Build([NotNull]this ParameterBuilder builder,[NotNull] ExpandView expandView)
		{
			foreach (FieldPanel panel in expandView.FieldControl.Panels)
				foreach (update.Configuration.Contracts.FieldInfo field in panel.Fields)
				{
					// Only fields with a non-negative id and a non-empty Function name become
					// parameters; the result is lazy, so nothing is read until it is enumerated.
					if (0 <= field.FieldId && !String.IsNullOrEmpty(field.Function))
						yield return builder.Build(ToParameterName(field), GetValue(expandView, field));
				}
		}

		static string ToParameterName(update.Configuration.Contracts.FieldInfo fieldInfo)
		{
			string name = fieldInfo.Function;
			// Adds the "$par" prefix unless it is already there, so "Foo" becomes "$parFoo" and
			// "$parFoo" stays unchanged.
			return name.StartsWith("$par", StringComparison.CurrentCulture) ? name : "$par" + name;
		}

		static object GetValue(ExpandView expandView, update.Configuration.Contracts.FieldInfo field)
		{
			ExpandViewItem item;
			// An alias with no item in the view, or an item without a business object, yields a
			// null value.
			if (!expandView.Items.TryGetValue(field.Alias, out item))
				return null;

			IBusinessObject bo = item.BusinessObject;
			return bo != null ? bo.GetParameterValue(field.FieldId) : null;
		}
		#endregion
	}
}
