/*
 * Turns analysis configuration objects into nested elements and arrays on an IChannelWriter.
 * Analysis.Feed is the entry point for one analysis. It writes the analysis's scalar settings,
 * then hands default values, tables and values to their own overloads. Each table passes its
 * fields on, and a field's category writes crit values that may again hold crits and a
 * sub-category, so the category and value calls recurse as deep as the data goes.
 * AnalysisSettings.Feed is a second entry point that lists field types, flags, chart types,
 * functions and categories. Optional values go through the WriteIfNotNull and WriteIfNotZero
 * helpers.
 */
namespace update.Configuration.Web.Extensions
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using Action = update.Configuration.Contracts.Action;
	using update.Configuration.Contracts;
	using update.Configuration.Extensions;
	using update.Web.Base.Contracts.Channels;
	using update.Web.Base.Extensions;

	public static class AnalysisExtensions
	{
		/// <summary>
		/// Writes a field type as a "fieldType" element; the mask is always written, and the name
		/// and short name only when they are set.
		/// </summary>
		public static void Feed(this AnalysisFieldType fieldType, IChannelWriter writer)
		{
			writer.WriteElementStart("fieldType");
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "name", fieldType.Name);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "shortName", fieldType.Short);
			writer.Write("mask", fieldType.Mask);
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisFlag flag, IChannelWriter writer)
		{
			// A null flag is rejected before anything is written, so no element is left open on
			// the channel.
			if (flag == null)
			{
				throw new ArgumentNullException("flag");
			}
			// Flags open an element with no name, unlike the other overloads here, which name
			// theirs.
			writer.WriteElementStart((string)null);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "name", flag.Name);
			writer.Write("mask", flag.Mask);
			writer.Write("fieldTypes", flag.FieldTypes);
			writer.Write("displayOrder", flag.DisplayOrder);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "func", flag.Func);
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisChartType chartType, IChannelWriter writer)
		{
			// Same null check as for flags: nothing is written for a null chart type.
			if (chartType == null)
			{
				throw new ArgumentNullException("chartType");
			}
			writer.WriteElementStart("chartType");
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "name", chartType.Name);
			// The unqualified ChannelWriterExtensions is this namespace's own class, not the base
			// one. The label therefore goes through its TextEntry overload, which writes only the
			// entry's Text, and only when both the entry and its text are non-null.
			ChannelWriterExtensions.WriteIfNotNull(writer, "label", chartType.Label);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotZero(writer, "flags", chartType.Flags);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "renderer", chartType.Renderer);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "rendererOptions", chartType.RendererOptions);
			writer.Write("displayOrder", chartType.DisplayOrder);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "options", chartType.Options);
			writer.WriteElementEnd();
		}

		/// <summary>
		/// Always writes a "settings" element with all five arrays in this fixed order. A null
		/// settings object or a null list gives an empty array rather than a missing key; for
		/// example, null settings yields fieldTypes, flags, chartTypes, functions and categories
		/// all empty.
		/// </summary>
		public static void Feed(this AnalysisSettings settings, IChannelWriter writer)
		{
			writer.WriteElementStart("settings");

			writer.WriteArrayStart("fieldTypes");
			if (settings != null && settings.FieldTypes != null)
			{
				foreach (AnalysisFieldType fieldType in settings.FieldTypes)
				{
					Feed(fieldType, writer);
				}
			}
			writer.WriteArrayEnd();

			writer.WriteArrayStart("flags");
			if (settings != null && settings.Flags != null)
			{
				foreach (AnalysisFlag flag in settings.Flags)
				{
					Feed(flag, writer);
				}
			}
			writer.WriteArrayEnd();

			writer.WriteArrayStart("chartTypes");
			if (settings != null && settings.ChartTypes != null)
			{
				foreach (AnalysisChartType chartType in settings.ChartTypes)
				{
					Feed(chartType, writer);
				}
			}
			writer.WriteArrayEnd();

			writer.WriteArrayStart("functions");
			if (settings != null && settings.Functions != null)
			{
				foreach (AnalysisFunction function in settings.Functions)
				{
					Feed(function, writer);
				}
			}
			writer.WriteArrayEnd();

			writer.WriteArrayStart("categories");
			if (settings != null && settings.Categories != null)
			{
				foreach (AnalysisCategory category in settings.Categories)
				{
					// Top-level categories are always named "category"; the same overload is
					// reused for a crit value's sub-category below.
					Feed(category, writer, "category");
				}
			}
			writer.WriteArrayEnd();

			writer.WriteElementEnd();
		}

		/// <summary>
		/// Writes the function's unit id always, and its name and function name only when they are
		/// set.
		/// </summary>
		public static void Feed(this AnalysisFunction function, IChannelWriter writer)
		{
			writer.WriteElementStart("function");
			writer.Write("unitId", function.UnitId);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "name", function.Name);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "functionName", function.FunctionName);
			writer.WriteElementEnd();
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "crit")]
		public static void Feed(this AnalysisCrit crit, IChannelWriter writer)
		{
			// A "crit" element always carries its number, and carries the value bounds and crit
			// type only when they are set.
			writer.WriteElementStart("crit");
			writer.Write("nr", crit.Nr);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "valueFrom", crit.ValueFrom);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "valueTo", crit.ValueTo);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "critType", crit.CritType);
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisCritValue value, IChannelWriter writer)
		{
			writer.WriteElementStart("critValue");
			writer.Write("nr", value.Nr);
			ChannelWriterExtensions.WriteIfNotNull(writer, "label", value.Label);
			// RefValue is upper-cased with the current culture before it is written, so "ab"
			// becomes "AB". The result can depend on the running thread's culture; in Turkish
			// culture, "i" becomes "İ".
			if (value.RefValue != null)
			{
				writer.Write("refValue", value.RefValue.ToUpper(CultureInfo.CurrentCulture));
			}
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "subCategoryName", value.SubCategoryName);
			// Unlike the settings lists, the crits array is left out entirely when the list is
			// null, instead of being written empty.
			if (value.Crits != null)
			{
				writer.WriteArrayStart("crits");
				foreach (AnalysisCrit crit in value.Crits)
				{
					Feed(crit, writer);
				}
				writer.WriteArrayEnd();
			}
			// The sub-category goes back through the category overload, which writes values again,
			// so the recursion stops only at a value without a SubCategory.
			if (value.SubCategory != null)
			{
				Feed(value.SubCategory, writer, "subCategory");
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisCategory category, IChannelWriter writer, string elementName)
		{
			// The label falls back to UnitName when GetText gives null; with no label text and a
			// UnitName of "Region", the label written is "Region".
			string label = category.CategoryLabel.GetText() ?? category.UnitName;
			// A null element name falls back to "category".
			writer.WriteElementStart(elementName ?? "category");
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "name", category.UnitName);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "label", label);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotZero(writer, "otherMode", category.OtherMode);
			ChannelWriterExtensions.WriteIfNotNull(writer, "otherLabel", category.OtherLabel);
			if (category.Values != null)
			{
				writer.WriteArrayStart("values");
				foreach (AnalysisCritValue value in category.Values)
				{
					Feed(value, writer);
				}
				writer.WriteArrayEnd();
			}
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "roll", category.Roll);
			// multiValue is always written, after the values and roll.
			writer.Write("multiValue", category.MultiValue);
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisValue value, IChannelWriter writer)
		{
			writer.WriteElementStart("value");
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "name", value.Name);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "type", value.Type);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "formula", value.Formula);
			ChannelWriterExtensions.WriteIfNotNull(writer, "label", value.Label);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "fixedStatType", value.FixedStatType);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "options", value.Options);
			// The label appears twice: as plain text under "label" above, and here as a full text
			// entry under "labelTextEntry" through TextGroupsExtensions.
			if (value.Label != null)
			{
				TextGroupsExtensions.Feed(value.Label, writer, "labelTextEntry");
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisDefaultValue defaultValue, IChannelWriter writer)
		{
			// Type, table id and field id are always written; valueName is written only when it is
			// set.
			writer.WriteElementStart("defaultValue");
			writer.Write("type", defaultValue.Type);
			writer.Write("tableId", defaultValue.TableId);
			writer.Write("fieldId", defaultValue.FieldId);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "valueName", defaultValue.ValueName);
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisFieldTable fieldTable, IChannelWriter writer)
		{
			writer.WriteElementStart("table");
			writer.Write("id", fieldTable.Id);
			writer.Write("infoAreaId", fieldTable.InfoAreaId);
			writer.Write("occurrence", fieldTable.Occurrence);
			// The fields array appears only when Fields is non-null, and each field may carry its
			// own nested category.
			if (fieldTable.Fields != null)
			{
				writer.WriteArrayStart("fields");
				foreach (AnalysisField field in fieldTable.Fields)
				{
					Feed(field, writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this AnalysisField field, IChannelWriter writer)
		{
			writer.WriteElementStart("field");
			writer.Write("fieldId", field.FieldId);
			// flags, slices, listColNr and listWidth go through WriteIfNotZero, while fieldId is
			// always written.
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotZero(writer, "flags", field.Flags);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "defaultStart", field.DefaultStart);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "defaultEnd", field.DefaultEnd);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotZero(writer, "slices", field.Slices);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotZero(writer, "listColNr", field.ListColNr);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotZero(writer, "listWidth", field.ListWidth);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "options", field.Options);
			if (field.Category != null)
			{
				Feed(field.Category, writer, "category");
			}
			writer.WriteElementEnd();
		}

		/// <summary>
		/// The element name defaults to "analysis" both through the optional parameter and through
		/// the null check, so passing null explicitly gives the same name.
		/// </summary>
		public static void Feed(this Analysis analysis, IChannelWriter writer, string elementName = null)
		{
			writer.WriteElementStart(elementName ?? "analysis");
			writer.Write("unitId", analysis.UnitId);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "name", analysis.Name);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "userName", analysis.UserName);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "queryName", analysis.QueryName);
			// QueryLookupScope is written as its ToString text, while Options is cast to its
			// integer value.
			writer.Write("queryLookupScope", analysis.QueryLookupScope.ToString());
			writer.Write("maxBars", analysis.MaxBars);
			writer.Write("options", (int)analysis.Options);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "description", analysis.Description);
			// sharedWith is always written, empty when there is no list, and it holds bare
			// user-name strings rather than elements.
			writer.WriteArrayStart("sharedWith");
			if (analysis.SharedWith != null)
			{
				foreach (string username in analysis.SharedWith)
				{
					writer.Write(username);
				}
			}
			writer.WriteArrayEnd();
			writer.Write("isReadOnly", analysis.IsReadOnly);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "usedInfoAreaIds", analysis.UsedInfoAreaIds);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "usedFieldIds", analysis.UsedFieldIds);
			writer.Write("isPrivateAnalysisSharedViaQ5", analysis.IsPrivateAnalysisSharedViaQ5);

			// defaultValues, tables and values, in contrast, are left out entirely when they are
			// null.
			if (analysis.DefaultValues != null)
			{
				writer.WriteArrayStart("defaultValues");
				foreach (AnalysisDefaultValue defaultValue in analysis.DefaultValues)
				{
					Feed(defaultValue, writer);
				}
				writer.WriteArrayEnd();
			}

			if (analysis.Tables != null)
			{
				writer.WriteArrayStart("tables");
				foreach (AnalysisFieldTable fieldTable in analysis.Tables)
				{
					Feed(fieldTable, writer);
				}
				writer.WriteArrayEnd();
			}
			if (analysis.Values != null)
			{
				writer.WriteArrayStart("values");
				foreach (AnalysisValue value in analysis.Values)
				{
					Feed(value, writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}
	}
}
