namespace update.Crm.Schema
{
	using System;
	using System.Reflection;
	using System.Globalization;
	using System.Collections.Generic;

	using update.Crm.Contracts.Schema;
	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Logging;

	/// <summary>
	/// Collects schema names that attribute-marked types referenced but the database schema does
	/// not contain.
	/// </summary>
	public class SchemaAttributesErrorReport
	{
		public SchemaAttributesErrorReport()
		{
			UnknownInfoAreas = new Dictionary<string, UnknownInfoAreaReference>();
			UnknownFields = new Dictionary<string, UnknownFieldReference>();
		}

		public IDictionary<string, UnknownFieldReference> UnknownFields { get; private set; }
		public IDictionary<string, UnknownInfoAreaReference> UnknownInfoAreas { get; private set; }
	}

	public class UnknownInfoAreaReference
	{
		public string InfoAreaName { get; set; }
		public IList<Type> Types { get { return _types; } set { _types = value; } }
		private IList<Type> _types = new List<Type>();
	}

	/// <summary>
	/// SchemaAttributesTools provides tools to handle <see cref="FieldIdsAttribute"/> and
	/// <see cref="InfoAreaIdsAttribute"/> class attributes.
	/// </summary>
	public static class SchemaAttributesTools
	{
		/// <summary>
		/// Value given to field id constants that cannot be resolved; matches the -1 initializers
		/// of the id classes.
		/// </summary>
		private const int InvalidFieldIndex = -1;
		private const string InvalidInfoAreaId = null;

		/// <summary>
		/// Inits all type which are defined in the given assembly and are marked
		/// with <see cref="FieldIdsAttribute"/> or <see cref="InfoAreaIdsAttribute"/>
		/// class attributes.
		/// </summary>
		/// <param name="assembly">
		/// The assembly to scan for class attributes.
		/// </param>
		/// <param name="databaseSchema">
		/// The database schema which is used to init field ids and info area ids
		/// within the scanned assembly.
		/// </param>
		/// <param name="errors">
		/// Class to collect errors within types defining an Attribute to the schema.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Input parameter <paramref name="assembly"/> is a null reference.
		/// Input parameter <paramref name="databaseSchema"/> is a null reference.
		/// </exception>
		public static void ApplySchema(
			[NotNull] Assembly assembly,
			[NotNull] IDatabaseSchema databaseSchema,
			SchemaAttributesErrorReport errors)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}
			if (databaseSchema == null)
			{
				throw new ArgumentNullException("databaseSchema");
			}
			try
			{
				// For performance reasons, iterate assembly types only once and call
				// two different processing methods if required.
				foreach (Type t in assembly.GetTypes())
				{
					if (t.IsDefined(typeof(FieldIdsAttribute), true))
					{
						SetFieldIds(t, databaseSchema, errors);
					}

					if (t.IsDefined(typeof(InfoAreaIdsAttribute), true))
					{
						SetInfoAreaIds(t, databaseSchema, errors);
					}
				}
			}
			catch (Exception err)
			{
				// The error is logged with the assembly name and rethrown, so a failing type stops
				// the whole scan.
				Log.Current.Error(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture,
					"Failed to initialize class attributes [FieldIds] and [InfoAreaIds] in assembly '{0}'.",
					assembly.FullName), err);
				throw;
			}
		}

		/// <summary>
		/// Initialize the given type <paramref name="type"/> field with <see cref="InfoAreaIdsAttribute"/> class attribute
		/// using information from database schema.
		/// </summary>
		/// <param name="type">
		/// The type to set info area identifiers.
		/// </param>
		/// <param name="schema">
		/// Database schema to load identifiers from.
		/// </param>
		/// <param name="errors">
		/// Class to collect errors.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Input parameter <paramref name="type"/> is a null reference.
		/// Input parameter <paramref name="schema"/> is a null reference.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Given type <paramref name="type"/> is not marked with the <see cref="InfoAreaIdsAttribute"/>
		/// class attribute.
		/// </exception>
		public static void SetInfoAreaIds(
			[NotNull] Type type,
			[NotNull] IDatabaseSchema schema,
			SchemaAttributesErrorReport errors)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}

			// Several attributes may be applied, one per vertical; one matching the schema's
			// vertical wins over the default.
			var attrs = (InfoAreaIdsAttribute[])type.GetCustomAttributes(
				typeof(InfoAreaIdsAttribute), true);
			if (attrs == null || attrs.Length == 0)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
					"Type '{0}' does not have class attribute [InfoAreaIds].", type.Name));
			}

			FieldInfo[] infoAreaInfos = type.GetFields(BindingFlags.Static | BindingFlags.Public);

			bool updateInfoAreaIds = false;
			VerticalType vertical = VerticalType.Default;

			InfoAreaIdsAttribute defaultInfoAreaAttribute = null;

			foreach (var attr in attrs)
			{
				if (attr.Vertical == VerticalType.Default)
				{
					defaultInfoAreaAttribute = attr;
				}
				else if (schema.Vertical == attr.Vertical)
				{
					vertical = attr.Vertical;
					updateInfoAreaIds = true;
					break;
				}
			}

			if (!updateInfoAreaIds)
			{
				if (defaultInfoAreaAttribute != null)
				{
					updateInfoAreaIds = true;
				}
			}

			// With no matching or default attribute every writable field is cleared, so stale ids
			// from an earlier schema never remain.
			if (updateInfoAreaIds == false)
			{
				foreach (var fi in infoAreaInfos)
				{
					// Constants cannot be set by reflection and are left as compiled.
					if (!fi.IsLiteral)
					{
						fi.SetValue(null, InvalidInfoAreaId);
					}
				}
				return;
			}

			foreach (var fi in infoAreaInfos)
			{
				if (!fi.IsLiteral)
				{
					// #327681
					string infoAreaName = fi.Name;
					IInfoAreaSchema infoAreaSchema;
					// An InfoAreaId attribute overrides the field name as the lookup name.
					var infoAreaNameAttrs = (InfoAreaIdAttribute[])fi.GetCustomAttributes(
						typeof(InfoAreaIdAttribute), true);
					if (infoAreaNameAttrs.Length != 0)
					{
						infoAreaName = infoAreaNameAttrs[0].InfoAreaName;
					}
					schema.TryGetInfoArea(infoAreaName, out infoAreaSchema);
					if (infoAreaSchema == null)
					{
						// #327577
						if (vertical == VerticalType.Default)
						{
							fi.SetValue(null, InvalidInfoAreaId);
						}
						else
						{
							fi.SetValue(null, InvalidInfoAreaId);
							if (errors != null)
							{
								UnknownInfoAreaReference unknownInfo;
								errors.UnknownInfoAreas.TryGetValue(infoAreaName, out unknownInfo);
								if (unknownInfo == null)
								{
									unknownInfo = new UnknownInfoAreaReference { InfoAreaName = infoAreaName };
									errors.UnknownInfoAreas[infoAreaName] = unknownInfo;
								}
								// The same type is added once per unknown name, so one type may
								// appear under several info areas.
								unknownInfo.Types.Add(type);
							}
						}
					}
					else
					{
						fi.SetValue(null, infoAreaSchema.InfoAreaId);
					}
				}
			}
		}

		/// <summary>
		/// Initialize the given type <paramref name="type"/> field with <see cref="FieldIdsAttribute"/> class attribute
		/// using information from database schema.
		/// </summary>
		/// <param name="type">
		/// The type to set info area identifiers.
		/// </param>
		/// <param name="schema">
		/// Database schema to load identifiers from.
		/// </param>
		/// <param name="errors">
		/// Error collector class instance.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Input parameter <paramref name="type"/> is a null reference.
		/// Input parameter <paramref name="schema"/> is a null reference.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The given type <paramref name="type"/> is not marked with the <see cref="FieldIdsAttribute"/>
		/// class attribute.
		/// </exception>
		public static void SetFieldIds(
			[NotNull] Type type,
			[NotNull] IDatabaseSchema schema,
			SchemaAttributesErrorReport errors)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}

			var attrs = (FieldIdsAttribute[])type.GetCustomAttributes(
				typeof(FieldIdsAttribute), true);
			if (attrs == null || attrs.Length == 0)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
					"Type '{0}' does not have class attribute [FieldIds].", type.Name));
			}


			FieldInfo[] fieldInfos = type.GetFields(BindingFlags.Static | BindingFlags.Public);

			bool updateFieldIds = false;
			FieldIdsAttribute fldIdAttr = null;
			FieldIdsAttribute defaultFieldIdAttr = null;

			// The last attribute seen stays in fldIdAttr; the fallback below resets it to the
			// default attribute when no vertical matched.
			foreach (var attr in attrs)
			{
				fldIdAttr = attr;
				if (fldIdAttr.Vertical == VerticalType.Default)
				{
					defaultFieldIdAttr = fldIdAttr;
				}
				else if (schema.Vertical == fldIdAttr.Vertical)
				{
					updateFieldIds = true;
					break;
				}
			}

			if (!updateFieldIds)
			{
				if (defaultFieldIdAttr != null)
				{
					fldIdAttr = defaultFieldIdAttr;
					updateFieldIds = true;
				}
			}

			if (updateFieldIds == false)
			{
				foreach (var fi in fieldInfos)
				{
					if (!fi.IsLiteral)
					{
						fi.SetValue(null, InvalidFieldIndex);
					}
				}
				return;
			}

			IInfoAreaSchema infoAreaSchema = null;
			List<string> missingFieldNames = null;
			foreach (var fi in fieldInfos)
			{
				if (!fi.IsLiteral)
				{
					if (infoAreaSchema == null)
					{
						// The class-level info area is resolved lazily, only if the type has a
						// non-constant field.
						infoAreaSchema = schema[fldIdAttr.InfoAreaId];
					}

					string fieldName = fi.Name;
					bool optional = false;
					IInfoAreaSchema infoAreaSchemaToUse = infoAreaSchema;

					var fieldAttrs = (FieldIdAttribute[])fi.GetCustomAttributes(
						typeof(FieldIdAttribute), true);
					if (fieldAttrs.Length != 0)
					{
						var fieldAttr = fieldAttrs[0];
						if (!string.IsNullOrEmpty(fieldAttr.InfoAreaId))
						{
							// A field may take its id from another info area than the class
							// default.
							infoAreaSchemaToUse = schema[fieldAttr.InfoAreaId];
						}
						fieldName = fieldAttr.FieldName;
						optional = fieldAttr.Optional;
					}

					int fieldId;
					if (!infoAreaSchemaToUse.TryGetFieldId(fieldName, out fieldId))
					{
						// Optional fields also get -1 but are never reported as missing.
						if (!optional)
						{
							fi.SetValue(null, InvalidFieldIndex);
							if (errors != null)
							{
								if (missingFieldNames == null)
								{
									missingFieldNames = new List<string>();
								}
								missingFieldNames.Add(fieldName);
							}
						}
						else
						{
							fi.SetValue(null, InvalidFieldIndex);
						}
					}
					else
					{
						fi.SetValue(null, fieldId);
					}
				}
			}
			if (errors != null)
			{
				if (missingFieldNames != null)
				{
					UnknownFieldReference unknownFields;

					// Missing names are filed under the class-level info area, even for fields
					// resolved against another one.
					if (!errors.UnknownFields.TryGetValue(infoAreaSchema.InfoAreaId, out unknownFields))
					{
						unknownFields = new UnknownFieldReference();
						errors.UnknownFields[infoAreaSchema.InfoAreaId] = unknownFields;
					}
					foreach (string name in missingFieldNames)
					{
						unknownFields.FieldNames.Add(name);
					}
					unknownFields.Types.Add(type);
				}
			}
		}
	}
}
