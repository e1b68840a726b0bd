/*
 * Describes one virtual info area: its id, the base info area it maps onto, an optional name, a
 * vertical flag and a list of ident fields that pick out its records within the base area. It is
 * built from an XML node or in code, where the chained Ident methods add fields. Init resolves
 * every field, then CreateFilter joins their filters with AND to select the area's records, and
 * SetIdentValues writes their values onto a business object. Each ident field is bound to
 * BaseInfoAreaId, so the XML constructor needs physicalInfoAreaId for its fields to point at the
 * right area.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using update.Crm.Contracts.Filters;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using System.Xml;
using System.Globalization;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Schema.Virtual
{
	internal sealed class VirtualInfoArea
	{
		private readonly IList<IIdentField> _identFields = new List<IIdentField>();

		public VirtualInfoArea([NotNull]XmlNode node)
		{
			// A fieldId of -1 means the attributes define no inline ident field; a code of -1
			// means no code was given.
			int fieldId = -1, tenantNo = 0, code = -1;

			string dataType = string.Empty, value = string.Empty, externalKey = string.Empty;
			if (node.Attributes != null)
			{
				foreach (XmlAttribute attribute in node.Attributes)
				{
					switch (attribute.Name)
					{
						case "infoAreaId":
							InfoAreaId = attribute.Value;
							break;
						case "physicalInfoAreaId":
							BaseInfoAreaId = attribute.Value;
							break;
						case "name":
							Name = attribute.Value;
							break;
						case "fieldId":
							// XmlConvert throws FormatException for a value that is not an
							// integer, here and for tenantNo and code.
							fieldId = XmlConvert.ToInt32(attribute.Value);
							break;
						case "tenantNo":
							tenantNo = XmlConvert.ToInt32(attribute.Value);
							break;
						case "dataType":
						case "fieldType":
							dataType = attribute.Value;
							break;
						case "value":
							value = attribute.Value;
							break;
						case "extkey":
							externalKey = attribute.Value;
							break;
						case "code":
							code = XmlConvert.ToInt32(attribute.Value);
							break;
						case "coreMode":
							// "false" or "vertical" makes the area vertical and any other value
							// makes it not vertical; without the attribute the flag stays false.
							switch (attribute.Value)
							{
								case "false":
								case "vertical":
									IsVerticalInfoArea = true;
									break;

								default:
									IsVerticalInfoArea = false;
									break;
							}
							break;
					}
				}
			}

			// The attributes can describe at most one ident field, and only when fieldId is 0 or
			// more.
			if (fieldId >= 0)
			{
				IIdentField identField;
				switch (dataType)
				{
					// Precedence is external key if non-empty, then code if 0 or more, then text
					// with tenant. For example, code="0" with no extkey takes the code constructor
					// with 0, which IdentVariableCatalogField.Init then rejects.
					case "K":
						if (!string.IsNullOrEmpty(externalKey))
						{
							identField = new IdentVariableCatalogField(BaseInfoAreaId, fieldId, externalKey);
						}
						else if (code >= 0)
						{
							identField = new IdentVariableCatalogField(BaseInfoAreaId, fieldId, code);
						}
						else
						{
							identField = new IdentVariableCatalogField(BaseInfoAreaId, fieldId, value, tenantNo);
						}
						break;
					// Fixed catalogs follow the same precedence as variable catalogs.
					case "X":
						if (!string.IsNullOrEmpty(externalKey))
						{
							identField = new IdentFixedCatalogField(BaseInfoAreaId, fieldId, externalKey);
						}
						else if (code >= 0)
						{
							identField = new IdentFixedCatalogField(BaseInfoAreaId, fieldId, code);
						}
						else
						{
							identField = new IdentFixedCatalogField(BaseInfoAreaId, fieldId, value, tenantNo);
						}
						break;
					case "L":
						// Convert.ToBoolean accepts "True" or "False" in any case; a missing value
						// stays empty and throws FormatException.
						identField = new IdentBooleanField(BaseInfoAreaId, fieldId, Convert.ToBoolean(value, CultureInfo.CurrentCulture));
						break;
					default:
						// Any other or missing data type gives a plain ident field holding the raw
						// value, empty when no value attribute was present.
						identField = new IdentField(BaseInfoAreaId, fieldId, value);
						break;
				}
				IdentFields.Add(identField);
			}

			// Fields listed under an IdentFields child are added after the inline field; child
			// elements with other names are skipped.
			var node2 = node.SelectSingleNode("IdentFields");
			if (node2 == null)
				return;

			foreach (XmlNode child in node2.ChildNodes)
			{
				switch (child.Name)
				{
					case "IdentField":
						IdentFields.Add(new IdentField(BaseInfoAreaId, child));
						break;
					case "VarCatIdentField":
						IdentFields.Add(new IdentVariableCatalogField(BaseInfoAreaId, child));
						break;
					case "FixCatIdentField":
						IdentFields.Add(new IdentFixedCatalogField(BaseInfoAreaId, child));
						break;
					case "BooleanIdentField":
						IdentFields.Add(new IdentBooleanField(BaseInfoAreaId, child));
						break;
				}
			}
		}

		public VirtualInfoArea(string infoAreaId, string baseInfoAreaId, string name = null)
		{
			InfoAreaId = infoAreaId;
			BaseInfoAreaId = baseInfoAreaId;
			Name = name;
		}

		/// <summary>
		/// Set by VirtualDatabaseSchema.Add; null until the area has been added there.
		/// </summary>
		[CanBeNull]
		public BaseInfoArea Base
		{
			get;
			set;
		}

		public string InfoAreaId
		{
			get;
			private set;
		}

		public string BaseInfoAreaId
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public bool IsVerticalInfoArea
		{
			get;
			private set;
		}

		public IList<IIdentField> IdentFields => _identFields;

		/// <summary>
		/// These builders add one field and return this instance, so calls can be chained.
		/// </summary>
		public VirtualInfoArea Ident(IIdentField field)
		{
			IdentFields.Add(field);
			return this;
		}

		public VirtualInfoArea Ident(int fieldId, string fieldValue)
		{
			IdentFields.Add(new IdentField(BaseInfoAreaId, fieldId, fieldValue));
			return this;
		}

		public VirtualInfoArea Ident(int fieldId, bool fieldValue)
		{
			IdentFields.Add(new IdentBooleanField(BaseInfoAreaId, fieldId, fieldValue));
			return this;
		}

		public VirtualInfoArea IdentFixedCatalog(int fieldId, int catalogCode)
		{
			IdentFields.Add(new IdentFixedCatalogField(BaseInfoAreaId, fieldId, catalogCode));
			return this;
		}

		public VirtualInfoArea IdentVariableCatalog(int fieldId, int catalogCode)
		{
			IdentFields.Add(new IdentVariableCatalogField(BaseInfoAreaId, fieldId, catalogCode));
			return this;
		}

		public VirtualInfoArea IdentVariableCatalog(int fieldId, string textInBaseLanguage, int tenantNo = 0)
		{
			IdentFields.Add(new IdentVariableCatalogField(BaseInfoAreaId, fieldId, textInBaseLanguage, tenantNo));
			return this;
		}

		public void Init([NotNull]VirtualInitializer initializer)
		{
			foreach (var field in IdentFields)
			{
				field.Init(initializer);
			}
		}

		public IFilterNode CreateFilter([NotNull] IServiceLocator services)
		{
			// With no ident fields the loop never runs and the result is null.
			IFilterNode filter = null;
			foreach (var field in IdentFields)
			{
				filter = Filter.And(filter, field.CreateFilter(services));
			}
			return filter;
		}

		public void SetIdentValues(IBusinessObject bo)
		{
			// Values are written in the order the fields were added.
			foreach (var field in IdentFields)
			{
				field.SetValue(bo);
			}
		}
	}
}
