namespace update.Crm.Schema
{
	using System;
	using System.Globalization;
	using System.Xml;

	using update.Crm.Core.Contracts;
	using update.Crm.Data.Triggers;
	using update.Crm.Contracts.BusinessObjects;
	using update.Lib.Xml;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	using update.Lib;
	using update.Lib.Logging;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Extensions;
	using update.Crm.Links;
	using update.Crm.Data;
	using update.Crm.Contracts.Links;
	using ISession = update.Crm.Core.Contracts.ISession;
	using update.Crm.Contracts;

	/// <summary>
	/// CalculationTrigger is a <see cref="ITrigger"/> implementation which is used to
	/// calculate a field value.</summary>
	[Export(Name = "Trigger/$calculation")]
	class CalculationTrigger : ITrigger
	{
		/// <summary>
		/// The name of <see cref="CalculationTrigger"/>.
		/// </summary>
		public const string TriggerName = "$calculation";

		#region CalculationTrigger Constructor

		/// <summary>
		/// Create new <see cref="CalculationTrigger"/>.
		/// </summary>
		public CalculationTrigger()
		{
			Name = TriggerName;
		}

		/// <summary>
		/// Create new <see cref="CalculationTrigger"/> and initialize with data from the
		/// given xml element.
		/// </summary>
		/// <param name="nodeCalculation">
		/// Calculation element.
		/// </param>
		/// <remarks>
		/// This constructor is intended for loaders where the type is instantiated.
		/// </remarks>
		public CalculationTrigger(
			[NotNull] XmlNode nodeCalculation) : this()
		{
			if (nodeCalculation == null)
			{
				throw new ArgumentNullException("nodeCalculation");
			}
			InfoAreaId = nodeCalculation.RequireAttributeValue(
				"infoAreaId");
			// The field id is parsed with the current culture and throws on a missing or
			// non-numeric attribute.
			FieldId = int.Parse(
				nodeCalculation.RequireAttributeValue("fieldId"),
				CultureInfo.CurrentCulture);
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets name of this trigger.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets or sets identifier of the field which value is calculated by
		/// this trigger.
		/// </summary>
		public int FieldId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets identifier of the info area to which
		/// this calculation belongs.
		/// </summary>
		public string InfoAreaId
		{
			get;
			set;
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Execute this trigger logic.
		/// </summary>
		/// <param name="context">
		/// The <see cref="IExecuteTriggerContext"/> which
		/// contains the context of the execution.
		/// </param>
		/// <returns>
		/// <see cref="TriggerResult"/>.
		/// </returns>
		public TriggerResult Execute(IExecuteTriggerContext context)
		{
			try
			{

				ExecuteCalculationsResult result;
				using (var cursor = CreateCursor(context))
				{
					CursorTools.LogCursor("ExecuteCalculations", context.BusinessObject.Uid, cursor);
					cursor.Open();
					var fieldIds = context.FieldIds;
					// An empty list is treated as null, which passes no field restriction to
					// ExecuteCalculations.
					if (fieldIds != null && fieldIds.Length == 0)
						fieldIds = null;
					result = cursor.ExecuteCalculations(fieldIds);
					// Close runs only on success; on an exception the cursor is disposed without
					// it.
					cursor.Close();
				}
				return ToTriggerResult(result);
			}
			catch (Exception err)
			{
				var msg = string.Format(CultureInfo.InvariantCulture, "Failed to execute calculation '{0}' for record '{1}'.", Name, context.BusinessObject.Uid);
				// Lets the error be wrapped with the record context; if it is not rethrown there,
				// the original exception propagates unchanged.
				err.ThrowIfTransformed(msg, this);
				throw;
			}
		}
		#endregion

		#region Private Methods
		private static IWriteCursor CreateCursor(IExecuteTriggerContext context)
		{
			IBusinessObject bo = context.BusinessObject;
			IInfoAreaService infoArea = bo.InfoArea;
			var cursor = infoArea.Services.Get<ISession>().CreateWriteCursor(infoArea.Schema.BaseInfoAreaIndex(), bo.Uid.RecordId.ToInt64());
			cursor.LinkRecordReferences = LinkTools.BuildWriteLinks(bo, context.Links);
			cursor.Fields = bo.ToWriteCursorFields();
			// Assignment resets any flags set earlier; the catalog options below are only added on
			// top of it.
			cursor.Flags = CursorFlags.UpdateCalculations;
			if (bo.CatalogValueEncoding == CatalogValueEncoding.On)
			{
				cursor.Flags |= CursorFlags.ConvertCatalogValuesToText;
			}
			else if (bo.CatalogValueEncoding == CatalogValueEncoding.OnForValidation)
			{
				cursor.Flags |= CursorFlags.ConvertCatalogValuesToTextOnBeforeTrigger;
			}
			// Runs last so the combined flags are adjusted as a whole before the cursor is used.
			cursor.Flags = CursorTools.SecureFlags(cursor.Flags);
			return cursor;
		}

		private static TriggerResult ToTriggerResult(
			ExecuteCalculationsResult result)
		{
			if (result != null)
			{
				return new TriggerResult
				{
					ChangedFields = result.ChangedFields
				};
			}
			// A null result yields a null trigger result, not an empty one.
			return null;
		}
		#endregion
	}
}
