/*
 * Represents one field's schema and lets an optional IInfoAreaSchemaProviderService override its
 * label. The alternative schema is looked up lazily on first use and cached. The cache is dropped
 * whenever a refresh includes Db or Texts.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Schema.Dynamic
{
	internal class DynamicFieldSchema : FieldSchemaBase
	{
		/// <summary>
		/// True once the lookup has run, even when it found nothing. A null result is therefore
		/// cached too and not re-queried until the next qualifying Refresh.
		/// </summary>
		private bool _alternativeFieldSchemaIsValid;
		private IAlternativeFieldSchema _alternativeFieldSchema;

		public DynamicFieldSchema(IServiceLocator services)
		{
			if (services == null) 
			{
				throw new ArgumentNullException("services");
			}
			Services = services;
		}

		public IServiceLocator Services 
		{
			get;
			private set;
		}

		public override string Label
		{
			get
			{
				// Without an alternative schema the base label is used. Otherwise the alternative
				// label is used, with base.Label given as the fallback for an empty one.
				var alternativeFieldSchema = AlternativeFieldSchema;
				return alternativeFieldSchema == null
					       ? base.Label
					       : alternativeFieldSchema.Label.IfEmpty(base.Label);

			}
		}

		private IAlternativeFieldSchema AlternativeFieldSchema
		{
			get
			{
				if (!_alternativeFieldSchemaIsValid)
				{
					// The flag is set before the lookup, so a missing provider service is not
					// asked for again on later calls.
					_alternativeFieldSchemaIsValid = true;
					var service = Services.TryGet<IInfoAreaSchemaProviderService>();
					_alternativeFieldSchema = service != null
						                          ? service.GetFieldSchema(InfoAreaId, FieldId)
						                          : null;
				}
				return _alternativeFieldSchema;
			}
		}

		public override void Refresh(DatabaseSchemaRefreshOptions options)
		{
			base.Refresh(options);
			// Any refresh option containing the Db bit, the Texts bit or both invalidates the
			// cached alternative schema.
			if (0 != (options & (DatabaseSchemaRefreshOptions.Db | DatabaseSchemaRefreshOptions.Texts)))
			{
				_alternativeFieldSchemaIsValid = false;
			}
		}

		public override object Clone()
		{
			// The clone shares the same service locator. Its alternative-schema cache starts
			// empty, so it performs its own lookup.
			var clone = new DynamicFieldSchema(Services);
			CopyTo(clone);
			return clone;
		}
	}
}
