namespace update.Crm.Schema
{
	using System;
	using System.Linq;

	using update.Crm.Core.Contracts;
	using update.Crm.Contracts.Schema;
	using update.Crm.Extensions;


	/// <summary>
	/// The field filter is used in <see cref="IDataModel"/> which can filter fields by a
	/// list of given filter rules.
	/// </summary>
	public sealed class FieldFilter
	{
		/// <summary>
		/// Exclude fields with the given <see cref="FieldAttributes"/> from
		/// the data model. The default value is <see cref="update.Crm.Contracts.Schema.FieldAttributes.None"/>
		/// which means that no field is excluded based on a <see cref="FieldAttributes"/>.
		/// <seealso cref="IgnoreKeyFields"/>
		/// </summary>
		public FieldAttributes ExcludeFieldAttributes
		{
			get;
			set;
		}


		/// <summary>
		/// Returns or sets a value indicating whether key fields are ignored or not.
		/// The filter is ignored if this property is true and also `ExcludeFieldAttributes`.
		/// has been set to
		/// </summary>
		public bool IgnoreKeyFields
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets a value indicating whether auto numbered key fields are
		/// ignored regardless of the `IgnoreKeyFields` settings.
		/// </summary>
		public bool IgnoreKeyFieldsIfAutoNumbered
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets a value indicating whether key fields from parent info areas
		/// are ignored or not. Key fields from parent info areas are fields which are
		/// part of the key of a parent info area. This can be for example the Id field
		/// of CompanyName which is also part of the primary key of Company.
		/// </summary>
		public bool IgnoreParentKeyFields
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a predicate that can be used to always include a field to
		/// the data model.
		/// </summary>
		public Func<IInfoAreaSchema, int, bool> IncludeOverridePredicate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a predicate that can always be used to exclude a field to
		/// the data model.
		/// </summary>
		public Func<IInfoAreaSchema, int, bool> ExcludeOverridePredicate
		{
			get;
			set;
		}


		/// <summary>
		/// Execute field filter predicate.
		/// </summary>
		/// <param name="schema">
		/// Info area schema.
		/// </param>
		/// <param name="fieldId">
		/// Field id.
		/// </param>
		/// <returns>
		/// True if the given field should be included in the data model, false
		/// otherwise.
		/// </returns>
		public bool FilterPredicate(IInfoAreaSchema schema, int fieldId)
		{
			// The include override is checked first, so a field it accepts is kept even if later
			// rules would drop it, including key fields and the exclude override.
			if (IncludeOverridePredicate != null)
			{
				if (IncludeOverridePredicate(schema, fieldId))
				{
					return true;
				}
			}

			var primaryKey = schema.GetPrimaryKey();

			var isKeyField = primaryKey.Fields.Any(kf => kf.FieldId == fieldId);

			// A key field with an excluded attribute survives this check unless IgnoreKeyFields is
			// set; later key checks may still drop it.
			if ((schema[fieldId].Attributes & ExcludeFieldAttributes) !=
				FieldAttributes.None)
			{
				if (IgnoreKeyFields || (isKeyField == false))
				{
					return false;
				}
			}

			if (IgnoreParentKeyFields)
			{
				// Only the first parent link is considered; fields linking to any further parent
				// info area are not filtered here.
				var parentLink = schema.GetLinkedInfoAreas(false).
					Where(link => link.RelationType == InfoAreaRelationType.Parent).
					FirstOrDefault();

				if (parentLink != null)
				{
					if (parentLink.LinkFields.Any(lf => lf.SourceFieldId == fieldId))
					{
						return false;
					}
				}
			}

			if (IgnoreKeyFieldsIfAutoNumbered || IgnoreKeyFields)
			{
				if (isKeyField)
				{
					// Auto-numbered keys are dropped when IgnoreKeyFieldsIfAutoNumbered is set
					// even if IgnoreKeyFields is false; with both false, key fields reach the
					// exclude override.
					if (IgnoreKeyFieldsIfAutoNumbered == true && primaryKey.IsAutoNumbered)
					{
						return false;
					}
					else if (IgnoreKeyFields)
					{
						return false;
					}
				}
			}

			// The exclude override runs last, so it only sees fields that no earlier rule has
			// already decided.
			if (ExcludeOverridePredicate != null)
			{
				if (ExcludeOverridePredicate(schema, fieldId))
				{
					return false;
				}
			}

			return true;
		}
	}
}
