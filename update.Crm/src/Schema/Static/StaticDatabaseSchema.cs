/*
 * Holds a fixed set of info-area schemas and maps numeric info-area indexes to their ids, and also
 * stores the triggers and trigger scopes registered with it. Prepare and Add fill the index map;
 * TryGetInfoAreaId and InfoAreaIds read it. Triggers are kept by name and scopes in registration
 * order, and Find filters the scopes by info area, field and trigger name. Refresh and the
 * on-demand creation of an unknown info area both throw, so the set of areas changes only through
 * Prepare and Add.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data.Triggers;
using update.Lib.Collections;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Static
{
	internal sealed class StaticDatabaseSchema : DatabaseSchemaBase, ITriggerManager, ITriggerSource
	{
		/// <summary>
		/// Maps an info-area index to its id. Prepare and Add write it; TryGetInfoAreaId and
		/// InfoAreaIds read it; Dispose clears it.
		/// </summary>
		private readonly IndexedSet<string> _indexToId;
		/// <summary>
		/// Created on the first trigger registration, so null means no trigger was registered and
		/// readers must check for it.
		/// </summary>
		private IDictionary<string, ITrigger> _triggers;
		/// <summary>
		/// Created on the first scope registration; Find yields nothing while it is null.
		/// </summary>
		private IList<TriggerScope> _triggerScopes;

		public StaticDatabaseSchema([NotNull] IServiceLocator services)
			: base(services, null)
		{
			_indexToId = new IndexedSet<string>(200);
		}

		public override IEnumerable<string> InfoAreaIds => _indexToId.Items;

		#region DatabaseSchemaBase members

		public override void Refresh(DatabaseSchemaRefreshOptions options)
		{
			throw new NotSupportedException("Refreshing the static database schema is not supported! The static database schema can only be refreshed by restarting the application!");
		}

		public override bool TryGetInfoAreaId(int infoAreaIndex, out string infoAreaId)
		{
			infoAreaId = null;
			// A negative index throws instead of returning false; for any other index the result
			// is false only when the stored id is null.
			if (infoAreaIndex < 0)
			{
				throw new ArgumentException("Info area indexes must be >= 0.");
			}
			infoAreaId = _indexToId[infoAreaIndex];
			return infoAreaId != null;
		}
		#endregion

		public void Prepare(IEnumerable<IDataModelInfoArea> infoAreas)
		{
			// Clearing first makes Prepare replace the map rather than merge into it; an info area
			// with an index already seen overwrites the earlier id.
			_indexToId.Clear();
			foreach (var infoArea in infoAreas)
			{
				_indexToId[infoArea.InfoAreaIndex] = infoArea.InfoAreaId;
			}
		}

		#region ITriggerManager 
		void ITriggerManager.Register(ITrigger trigger)
		{
			if (trigger == null)
			{
				throw new ArgumentNullException(nameof(trigger));
			}
			if (_triggers == null)
			{
				_triggers = new Dictionary<string, ITrigger>();
			}
			// Keyed by name, so registering a second trigger with the same name replaces the
			// first.
			_triggers[trigger.Name] = trigger;
		}

		void ITriggerManager.Register(TriggerScope triggerScope)
		{
			if (triggerScope == null)
			{
				throw new ArgumentNullException(nameof(triggerScope));
			}
			if (string.IsNullOrEmpty(triggerScope.InfoAreaId))
			{
				throw new ArgumentException("Property 'InfoAreaId' of argument 'triggerScope' must not be null or empty.");
			}
			if (_triggerScopes == null)
			{
				_triggerScopes = new List<TriggerScope>();
			}
			// Duplicates are not filtered, so a scope registered twice is returned twice by Find.
			_triggerScopes.Add(triggerScope);
		}
		#endregion

		#region ITriggerSource
		/// <summary>
		/// An iterator: the scope list is read only when the caller enumerates, so scopes
		/// registered before enumeration are included.
		/// </summary>
		IEnumerable<TriggerScope> ITriggerSource.Find(TriggerScope match)
		{
			if (_triggerScopes == null)
			{
				yield break;
			}
			foreach (TriggerScope scope in _triggerScopes)
			{
				if (!IsMatch(scope, match))
				{
					continue;
				}
				yield return scope;
			}
		}

		bool ITriggerSource.TryGet(string triggerName, out ITrigger trigger)
		{
			trigger = null;
			// With at least one trigger registered, a null name makes the dictionary lookup throw
			// ArgumentNullException.
			return _triggers != null && _triggers.TryGetValue(triggerName, out trigger);
		}
		#endregion

		protected internal override void Add(IInfoAreaSchema schema)
		{
			base.Add(schema);
			_indexToId[schema.InfoAreaIndex] = schema.InfoAreaId;
		}

		protected override IInfoAreaSchema CreateInfoAreaSchema(string infoAreaId)
		{
			// Every info area must be added up front; asking for any other id ends here with an
			// exception.
			throw new UnknownInfoAreaException(string.Format(CultureInfo.InvariantCulture, "Undefined info area '{0}'!", infoAreaId));
		}

		protected override void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				_indexToId.Clear();
			}
			base.Dispose(isDisposing);
		}

		/// <summary>
		/// Each null or unset part of match acts as a wildcard. For example, a match with FieldId 5
		/// rejects a scope with no field id and a scope with field 6, and accepts only field 5; a
		/// match with no FieldId accepts all of them. Trigger names are compared ordinally, so case
		/// matters.
		/// </summary>
		private static bool IsMatch(TriggerScope scope, TriggerScope match)
		{
			if (match.InfoAreaId != null && !SchemaTools.EqualsInfoAreaIdOrBase(match.InfoAreaId, scope.InfoAreaId))
			{
				return false;
			}
			if (match.FieldId.HasValue)
			{
				if (scope.FieldId == null)
				{
					return false;
				}
				if (scope.FieldId.Value != match.FieldId.Value)
				{
					return false;
				}
			}
			return match.TriggerName == null || string.CompareOrdinal(match.TriggerName, scope.TriggerName) == 0;
		}
	}
}
