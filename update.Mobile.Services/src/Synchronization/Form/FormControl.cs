/*
 * Turns a form item's XML options into a form cell with a fixed cell type. The base constructor
 * runs ParseOptions, which calls ToValue recursively and returns nested dictionaries, lists, ints,
 * bools and expression-replaced strings. It then wraps those options and the cell type in a
 * FormCell held by Cell. Each subclass only fixes a different cell type. All constructors are
 * non-public, so every control is made through a static Get method, and its cell is built once at
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using update.Configuration.Contracts;
using update.Configuration.Lib;

namespace update.Mobile.Services.Synchronization.Form
{
	/// <summary>
	/// A "crmPad" form widget converted to the legacy form cell the device understands.
	/// </summary>
	internal class FormControl
	{
		/// <summary>
		/// Protected so that only the static factories here and in the subclasses create controls.
		/// Options are parsed before the cell exists, so a malformed options document throws from
		/// the constructor and no control is returned.
		/// </summary>
		protected FormControl(FormCell.FormCellType cellType, FormItem formItem, IConfigurationSession configurationSession)
		{
			Cell = new FormCell(cellType, ParseOptions(formItem, configurationSession));
		}

		/// <summary>
		/// Assigned only by the constructor, so a control's cell does not change after creation.
		/// </summary>
		public LegacyFormCell Cell { get; private set; }

		/// <summary>
		/// The widget's typed XML options (type="object|array|string|number|boolean") as
		/// dictionaries and lists; texts have the configuration's expressions replaced.
		/// </summary>
		public static IDictionary<string, object> ParseOptions(FormItem formItem, IConfigurationSession configurationSession)
		{
			// A missing Options object and empty XML text both lead to an empty dictionary rather
			// than null, so the cell always receives a dictionary.
			var xml = formItem.Options == null ? null : formItem.Options.Xml;
			if (string.IsNullOrEmpty(xml)) { return new Dictionary<string, object>(); }
			// The root must carry type="object". Any other root, such as an array, a plain string
			// or a nil root, fails the cast and yields an empty dictionary. XElement.Parse throws
			// on malformed XML.
			return ToValue(XElement.Parse(xml), configurationSession.Configuration) as IDictionary<string, object> ?? new Dictionary<string, object>();
		}

		private static object ToValue(XElement element, IConfiguration configuration)
		{
			// Honours nil="true" both unqualified and in the XML Schema instance namespace. A nil
			// element becomes null even when it sits inside an object or array.
			if ((string)element.Attribute("nil") == "true" || (string)element.Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "nil") == "true") { return null; }
			switch ((string)element.Attribute("type"))
			{
				// Keys come from the name attribute and fall back to the element's local name, so
				// <o type="object"><a type="number">3</a></o> gives {"a": 3}. ToDictionary throws
				// if two children end up with the same key.
				case "object": return element.Elements().ToDictionary(e => (string)e.Attribute("name") ?? e.Name.LocalName, e => ToValue(e, configuration));
				case "array": return element.Elements().Select(e => ToValue(e, configuration)).ToList();
				// Only whole numbers fit: int.Parse uses the current culture and throws on text
				// such as "1.5" or an empty value.
				case "number": return int.Parse(element.Value);
				case "boolean": return bool.Parse(element.Value);
				// Elements with no type, or with an unlisted type, are treated as text.
				// element.Value concatenates all descendant text, and the result goes through the
				// configuration's expression replacement.
				default: return ExpressionTools.Replace(configuration, element.Value, true);
			}
		}

		/// <summary>
		/// Label, analysis, trigger-execution and action controls have no subclass of their own;
		/// they differ only in the cell type passed to the shared constructor.
		/// </summary>
		public static FormControl GetLabelControl(FormItem formItem, IConfigurationSession session) { return new FormControl(FormCell.FormCellType.Default, formItem, session); }
		public static FormControl GetAnalysisControl(FormItem formItem, IConfigurationSession session) { return new FormControl(FormCell.FormCellType.Analysis, formItem, session); }
		public static FormControl GetTriggerExecutionControl(FormItem formItem, IConfigurationSession session) { return new FormControl(FormCell.FormCellType.TriggerExecution, formItem, session); }
		public static FormControl GetActionControl(FormItem formItem, IConfigurationSession session) { return new FormControl(FormCell.FormCellType.ActionForm, formItem, session); }
	}

	internal sealed class FormControlRecordList : FormControl
	{
		/// <summary>
		/// The subclasses add no members. The private constructor forces creation through the
		/// static factory, which returns the base type.
		/// </summary>
		private FormControlRecordList(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.RecordList, formItem, session) { }
		public static FormControl GetRecordControl(FormItem formItem, IConfigurationSession session) { return new FormControlRecordList(formItem, session); }
	}

	internal sealed class FormControlQuery : FormControl
	{
		private FormControlQuery(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.Query, formItem, session) { }
		public static FormControl GetQueryControl(FormItem formItem, IConfigurationSession session) { return new FormControlQuery(formItem, session); }
	}

	internal sealed class FormControlMap : FormControl
	{
		private FormControlMap(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.Map, formItem, session) { }
		public static FormControl GetMapControl(FormItem formItem, IConfigurationSession session) { return new FormControlMap(formItem, session); }
	}

	internal sealed class FormControlDatePicker : FormControl
	{
		private FormControlDatePicker(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.DatePicker, formItem, session) { }
		public static FormControl GetDatePicker(FormItem formItem, IConfigurationSession session) { return new FormControlDatePicker(formItem, session); }
	}

	internal sealed class FormControlHtml : FormControl
	{
		private FormControlHtml(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.Html, formItem, session) { }
		public static FormControl GetWebContentControl(FormItem formItem, IConfigurationSession session) { return new FormControlHtml(formItem, session); }
	}

	internal sealed class FormControlDetails : FormControl
	{
		private FormControlDetails(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.Details, formItem, session) { }
		public static FormControl GetDetailControl(FormItem formItem, IConfigurationSession session) { return new FormControlDetails(formItem, session); }
	}

	internal sealed class FormControlCoreReport : FormControl
	{
		private FormControlCoreReport(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.CoreReport, formItem, session) { }
		public static FormControl GetCoreReportControl(FormItem formItem, IConfigurationSession session) { return new FormControlCoreReport(formItem, session); }
	}

	internal sealed class FormControlInsightBoard : FormControl
	{
		private FormControlInsightBoard(FormItem formItem, IConfigurationSession session) : base(FormCell.FormCellType.InsightBoard, formItem, session) { }
		public static FormControl GetInsightBoard(FormItem formItem, IConfigurationSession session) { return new FormControlInsightBoard(formItem, session); }
	}
}
