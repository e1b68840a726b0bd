namespace update.Mobile.Lib
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using update.Configuration.Contracts;
	using update.Configuration.Extensions;
	using update.Crm.Contracts.Schema;
	using update.Crm.Extensions;
	using update.Crm.Filters;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	using IField = update.Crm.Contracts.Schema.IFieldSchema;

	/// <summary>
	/// Provies functionality to convert a certain <see cref="QueryDefinition"/> to a <see cref="RecordTemplate"/>.
	/// </summary>
	public class RecordTemplateBuilder
	{
		private const string ParameterPrefix = "Parameter:";

		private readonly IServiceLocator _services;

		/// <summary>
		/// The query filter which will be used to create a template.
		/// </summary>
		public QueryDefinition Filter { get; set; }

		/// <summary>
		/// The parameters that are used while creating the template.
		/// </summary>
		public IDictionary<string, ParameterValue> Parameters { get; set; }

		/// <summary>
		/// Specifies whether to ignore all the query children.
		/// </summary>
		public bool SkipChildren { get; set; }

		/// <summary>
		/// Initializes a new instance of <see cref="RecordTemplateBuilder"/>.
		/// </summary>
		/// <param name="services">The service locator.</param>
		public RecordTemplateBuilder([NotNull] IServiceLocator services)
		{
			_services = services;
		}

		/// <summary>
		/// Executes the builder.
		/// </summary>
		/// <returns>A prefilled <see cref="RecordTemplate"/> based on this filter, or null if the filter is null.</returns>
		[CanBeNull]
		public RecordTemplate Execute()
		{
			QueryDefinition filterAccessRule = Filter;
			if (filterAccessRule == null)
				return null;

			// Parameters are substituted into every node's filter before any template is built, so
			// Create sees resolved filters.
			foreach (QueryNode allNode in filterAccessRule.Nodes())
			{
				// Overwrites the node filters of the query definition itself, so Filter holds the
				// evaluated filters after Execute.
				allNode.Filter = FilterTools.EvaluateTemplateFilter(_services, allNode.InfoAreaId, allNode.Filter, Parameters);
			}

			return Create(filterAccessRule.RootNode);
		}


		private RecordTemplate Create(QueryNode node)
		{
			string infoAreaId = node.InfoAreaId;
			RecordTemplate ret = new RecordTemplate(node.Alias, node.InfoAreaId, node.LinkId);

			FilterNode rootFilterNode = node.Filter;
			// A node without a filter still yields a template, but its children are not visited.
			if (rootFilterNode == null)
				return ret;

			IInfoAreaSchema schema = _services.Get<IDatabaseSchema>()[infoAreaId];
			// Only expression nodes carry values; the other filter nodes are skipped here.
			foreach (var filterNode in rootFilterNode.Nodes((f => f is FilterExpressionNode)))
			{
				FilterExpressionNode filterExpressionNode = (FilterExpressionNode)filterNode;

				// Conditions with no values cannot prefill anything and are skipped.
				if (filterExpressionNode.FilterValues == null || filterExpressionNode.FilterValues.Length == 0)
					continue;

				string functionName = filterExpressionNode.FunctionName;
				// Functions named "Parameter:<key>" feed the template's parameters instead of a
				// field; e.g. "Parameter:Country" stores under "Country".
				if (functionName != null && functionName.StartsWith(ParameterPrefix))
				{
					AddParameter(ret.Parameters, filterExpressionNode);
					continue;
				}

				IField field = schema[filterExpressionNode.FieldId];
				//Special case in the way that hierachies (directory-directory) filter are saved into the filter node (the selected catalog isn't saved but only the parent catalog)
				//We need to build a composite record templates in that case (directory -> + directory ->) to make the expected by filter hierarchy
				var filterValues = filterExpressionNode.FilterValues;
				// For a catalog with a parent catalog, the first value is the parent entry and the
				// second the child entry; both are set so the hierarchy matches the filter.
				if (field.HasParentCatalog() && filterValues.Length > 1)
				{
					var valueCatalog = filterValues[0].Value;
					var valueChild = filterValues[1].Value;

					ret.Fields.Add(
						new RecordTemplateField
						{
							//parent catalog level
							Field = update.Crm.Contracts.FieldUid.From(infoAreaId, field.CatalogParentFieldId),
							Function = functionName,
							Value = valueCatalog
						});

					ret.Fields.Add(
						new RecordTemplateField
						{
							//child catalog level
							Field = update.Crm.Contracts.FieldUid.From(infoAreaId, field.FieldId),
							Function = functionName,
							Value = valueChild
						});
				}
				else
				{
					var initialValue = filterValues[0].Value;

					// A null first value adds no field; the string is converted to the field's
					// type before it is stored.
					if (initialValue != null)
					{
						object value = update.Crm.Filters.FilterTools.FilterStringToValue(_services, initialValue, field);

						ret.Fields.Add(
							new RecordTemplateField
							{
								Field = update.Crm.Contracts.FieldUid.From(infoAreaId, field.FieldId),
								Function = functionName,
								Value = value
							});
					}
				}
			}

			if (node.Children != null && !this.SkipChildren)
			{
				// Children are built recursively with the same rules unless SkipChildren is set.
				ret.Children.AddRange(node.Children.Select(Create));
			}

			return ret;
		}

		private static void AddParameter(IDictionary<string, string> parameters, FilterExpressionNode filterNode)
		{
			// Strips the prefix to get the parameter key; the key comparison is case-insensitive
			// because of the template's dictionary.
			string key = filterNode.FunctionName.Substring(ParameterPrefix.Length);
			string value = null;
			var valueArr = filterNode.FilterValues;
			if (valueArr != null && valueArr.Length >= 0)
			{
				if (valueArr.Length == 1)
					value = valueArr[0].Value;
				else
				{
					// Several values are joined with commas, skipping null and empty ones; e.g.
					// "A", "", "B" becomes "A,B".
					value =
						valueArr.Select(fv => fv.Value).Where(s => !String.IsNullOrEmpty(s)).Join(",");
				}
			}
			// Add throws when the key is already present, so a second condition for the same
			// parameter fails.
			parameters.Add(key, value);
		}
	}
}
