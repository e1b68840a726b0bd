/*
 * Filters entity collections against names and fields registered at runtime, when the settings
 * object enables it. Units are keyed by type namespace, type name and unit name joined with no
 * separator. Fields are keyed as "infoArea.fieldText". Register, Unregister and IsRegisteredUnit
 * maintain the two sets that Filter reads.
 */
namespace update.Configuration.Differentiator {
	using System;
	using System.Collections.Generic;
	using update.Configuration.Entities;
	using update.Lib.Extensions;

	internal class DifferentiatorProvider : IDifferentiatorProvider {
		private class FieldInfo {
			public string InfoAreaId { get; set; }
			public string FieldTextId { get; set; }
		}

		private readonly IDifferentiatorProviderSettings _differentiatorSettings;
		private readonly HashSet<string> _registeredFields = new HashSet<string>();
		private readonly HashSet<string> _registeredObjects = new HashSet<string>();

		public DifferentiatorProvider(IDifferentiatorProviderSettings differentiatorSettings) {
			_differentiatorSettings = differentiatorSettings;
		}

		/// <summary>
		/// The collection is changed in place and the same instance is returned; null, empty or
		/// disabled input comes back untouched.
		/// </summary>
		public IEntityCollection<T> Filter<T>(IEntityCollection<T> collection)where T : EntityBase, new() {
			if (collection == null || collection.Count == 0 || !_differentiatorSettings.Enabled) {
				return collection;
			}

			var type = typeof(T);
			collection.RemoveWhere(d => _registeredObjects.Contains(type.Namespace + type.Name + d.Name));

			if (typeof(T) == typeof(FieldControlField) || typeof(T) == typeof(Field)) {
				// Only Field and FieldControlField collections are also checked against registered
				// fields.
				RemoveFields(collection);
			}
			return collection;
		}

		public void RegisterField(string infoAreaId, string fieldTextId) {
			var fieldKey = GenerateFieldKey(infoAreaId, fieldTextId);
			_registeredFields.Add(fieldKey);
		}

		public void RegisterUnit(Type type, string name) {
			// e.g. namespace "A.B", type "Menu", name "Main" give "A.BMenuMain"; registering the
			// same key again has no effect.
			_registeredObjects.Add(type.Namespace + type.Name + name);
		}

		private void RemoveFields<T>(IEntityCollection<T> collection) where T : EntityBase, new() {
			// Maps each entity to its info area and field text ids; for any other type the method
			// returns without removing anything.
			Func<EntityBase, FieldInfo> predicate;
			if (typeof(T) == typeof(FieldControlField)) {
				predicate = entityBase => {
					var field = ((FieldControlField)entityBase);
					return new FieldInfo {
						InfoAreaId = field.InfoAreaId, FieldTextId = field.FieldTextId
					};
				};
			}
			else if (typeof(T) == typeof(Field)) {
				predicate = entityBase => {
					var field = ((Field)entityBase);
					return new FieldInfo {
						InfoAreaId = field.InfoAreaId,
						FieldTextId = field.FieldTextId
					};
				};
			}
			else {
				return;
			}
			collection.RemoveWhere(d => {
				var fieldInfo = predicate.Invoke(d);
				// Entities missing either id are always kept, since no key is built for them.
				if (string.IsNullOrEmpty(fieldInfo.InfoAreaId) || string.IsNullOrEmpty(fieldInfo.FieldTextId)) {
					return false;
				}
				var fieldKey = GenerateFieldKey(fieldInfo.InfoAreaId, fieldInfo.FieldTextId);
				return _registeredFields.Contains(fieldKey);
			});
		}

		private static string GenerateFieldKey(string infoAreaId, string fieldTextId) {
			// e.g. ("FI", "12") gives "FI.12", the same key RegisterField stores.
			return string.Format("{0}.{1}", infoAreaId, fieldTextId);
		}

		/// <summary>
		/// The parameters are in the opposite order to RegisterUnit, but the key is built the same
		/// way.
		/// </summary>
		public bool IsRegisteredUnit(string name, Type type) {
			return _registeredObjects.Contains(type.Namespace + type.Name + name);
		}

		public void UnregisterUnit(Type type, string name) {
			_registeredObjects.Remove(type.Namespace + type.Name + name);
		}
	}
}
