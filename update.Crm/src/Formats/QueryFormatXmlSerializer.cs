/*
 * Writes a query command as query-format XML, and separately as a list of per-table filter
 * conditions. Serialize prepares the command, then walks the node tree from the root, emitting one
 * nested Table element per node with its prefix, flags, link index, row limit, conditions, output
 * fields and sort fields. Filters are split by aggregation: under an AND root, children containing
 * aggregation functions leave the TableCondition tree and go to a flat ComplexFilters list, where
 * bracket markers stand for grouping. The schema and type converter are fetched from the service
 * locator once and shared by the writing methods.
 */
#pragma warning disable 1591
namespace update.Crm.Formats
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Linq;

	using update.Crm.Contracts.Data;
	using update.Crm.Contracts.Data.Queries;
	using update.Crm.Contracts.Filters;
	using update.Crm.Contracts.Schema;
	using update.Crm.Contracts.Services;

	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Xml;

	using update.Crm.Core.Contracts;
	using update.Crm.Extensions;
	using update.Crm.Filters;
	using update.Crm.Schema;
	using update.Crm.Schema.Virtual;

	public class QueryFormatXmlSerializer : QueryFormatXmlSerializerBase
	{
		/// <summary>
		/// Kept so that value parsing, catalog parsing and virtual info area filters can resolve
		/// further services while writing.
		/// </summary>
		readonly IServiceLocator _services;

		readonly IDatabaseSchema _schema;

		readonly ITypeConverter _typeConverter;

		public QueryFormatXmlSerializer(IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			_services = services;
			// Resolved once here; every schema lookup by info area id or field id goes through
			// this instance.
			_schema = _services.Get<IDatabaseSchema>();
			_typeConverter = _services.Get<ITypeConverter>();
		}

		public void Serialize(IQueryCommand queryCommand, System.Xml.XmlWriter writer)
		{
			if (queryCommand == null)
			{
				throw new ArgumentNullException("queryCommand");
			}

			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// The command is prepared before anything is written, with expression parsing enabled;
			// the statement and its nodes are read only after this call.
			queryCommand.Prepare(_services, new QueryPrepareOptions(ExpressionEvaluationPolicies.ParseExpressions, false));

			writer.WriteStartElement("Query");

			// The UseAssociations element is optional: it is written only when the association
			// mode maps to a non-null value.
			string useAssocationsValue = QueryFormatTools.ToUseAssociations(queryCommand.AssociationMode);
			if (useAssocationsValue != null)
			{
				writer.WriteElementString("UseAssociations", useAssocationsValue);
			}

			writer.WriteStartElement("Tables");

			var queryStatement = queryCommand.Statement;
			// A statement without a root still yields a well-formed Query element with an empty
			// Tables element.
			if (queryStatement.Root != null)
			{
				WriteQueryNode(queryStatement.Root, writer);
			}

			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		public void SerializeFilters(IQueryCommand queryCommand, System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("Conditions");

			if (queryCommand == null)
			{
				return;
			}

			// Unlike Serialize, this emits one flat table element per node, in the order AllNodes
			// yields them, rather than nesting children.
			foreach (var node in queryCommand.Statement.Root.AllNodes() )
			{
				IInfoAreaSchema schema = _schema[node.InfoAreaId];
				// The base schema is used when one exists, so the table short name and table name
				// are those of the base info area.
				if (schema.Base != null)
				{
					schema = schema.Base;
				}

				writer.WriteStartElement("table");
				writer.WriteAttributeString("tableshort", schema.InfoAreaId);
				writer.WriteAttributeString("tablename", schema.InfoAreaName);
				writer.WriteAttributeString("prefix", node.Alias);

				// The same condition and complex-filter writers as the nested format are reused,
				// so a table element here carries the same children as inside Serialize.
				WriteFilters(node, writer);
				WriteComplexFilters(node, writer);

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// The child elements are written in a fixed order: Prefix, Flags, IndexRel, MaxRecords,
		/// conditions, complex filters, fields, then the child Table elements recursively, each
		/// nested inside its parent.
		/// </summary>
		void WriteQueryNode(IQueryNode node, System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("Table");

			writer.WriteAttributeString("short", node.InfoAreaId.ToBaseInfoAreaId());

			if (!string.IsNullOrEmpty(node.Alias))
			{
				writer.WriteElementString("Prefix", node.Alias);
			}

			writer.WriteStartElement("Flags");
			// The node's link type is turned into QueryFormatTableFlags bits and written as enum
			// flags inside the Flags element.
			var tableFlags = QueryFormatTools.QueryLinkTypeToFlags(node.LinkType);
			FormatXmlTools.WriteEnumFlags(writer, typeof(QueryFormatTableFlags), (int)tableFlags);
			writer.WriteEndElement();

			// A negative link id leaves IndexRel out; zero and above are written.
			if (node.LinkId >= 0)
			{
				writer.WriteElementString("IndexRel", System.Xml.XmlConvert.ToString(node.LinkId));
			}

			writer.WriteElementString("MaxRecords", System.Xml.XmlConvert.ToString(node.MaxRows));

			WriteFilters(node, writer);
			WriteComplexFilters(node, writer);

			WriteFields(node, writer);

			if (node.Children != null)
			{
				foreach (IQueryNode childNode in node.Children)
				{
					WriteQueryNode(childNode, writer);
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Collects the filter parts that hold aggregation functions. Under an AND root, only the
		/// children with aggregations are taken; under any other operator nothing is taken here and
		/// they stay in the TableCondition. A root leaf with aggregations is taken whole.
		/// </summary>
		void WriteComplexFilters(IQueryNode node, System.Xml.XmlWriter writer)
		{
			var complexFilterNodes = new List<IFilterNode>();

			IFilterNode filter = node.Filter;
			var filterOperatorNode = filter as FilterOperatorNode;
			if (filterOperatorNode != null)
			{
				if (filterOperatorNode.Operator == BooleanOperator.And)
				{
					complexFilterNodes.AddRange(from childNode in filterOperatorNode.Children
																			where childNode.ContainsAggregationFunctions()
																			select childNode);
				}
			}
			else if (filter != null && filter.ContainsAggregationFunctions())
			{
				complexFilterNodes.Add(filter);
			}

			// With no aggregated parts, no ComplexFilters element is written at all.
			if (complexFilterNodes.Count <= 0)
			{
				return;
			}

			writer.WriteStartElement("ComplexFilters");

			foreach (var complexFilterNode in complexFilterNodes)
			{
				// Each top-level part starts without a bracket; brackets are only assigned to the
				// children of an operator node.
				WriteComplexFilterNode(node, complexFilterNode, writer, BracketType.None);
			}

			writer.WriteEndElement();
		}

		void WriteFilters(IQueryNode node, System.Xml.XmlWriter writer)
		{
			// ConditionActive is written as true for every node, even when no TableCondition
			// follows.
			writer.WriteElementString("ConditionActive", System.Xml.XmlConvert.ToString(true));

			IFilterNode filter = node.Filter;

			IInfoAreaSchema infoAreaSchema = _schema[node.InfoAreaId];
			var virtualInfoAreaSchema = infoAreaSchema as IVirtualInfoAreaSchema;
			if (virtualInfoAreaSchema != null)
			{
				// For a virtual info area, the area's own filter is ANDed with the node's filter,
				// so its restriction is always part of the written condition.
				IFilterNode virtualInfoAreaFilter = virtualInfoAreaSchema.VirtualInfoArea.CreateFilter(_services);
				filter = Filter.And(filter, virtualInfoAreaFilter);
			}

			// A node without a filter has no table condition (the reader takes a condition to hold one).
			if (filter == null)
			{
				return;
			}

			writer.WriteStartElement("TableCondition");
			writer.WriteStartElement("Table");
			// The table reference uses the base info area id of the node's schema.
			writer.WriteAttributeString("short", infoAreaSchema.BaseInfoAreaId());
			writer.WriteEndElement();

			var filterOperatorNode = filter as FilterOperatorNode;
			if (filterOperatorNode != null)
			{
				writer.WriteStartElement("LinkOp");
				// The operator name is written upper-cased, so BooleanOperator.And becomes "AND".
				writer.WriteAttributeString("op", filterOperatorNode.Operator.ToString().ToUpper(CultureInfo.CurrentCulture));
				foreach (var childNode in filterOperatorNode.Children)
				{
					// These are the same children WriteComplexFilters moved to ComplexFilters;
					// skipping them keeps each condition in only one of the two lists.
					if (filterOperatorNode.Operator == BooleanOperator.And && childNode.ContainsAggregationFunctions())
					{
						continue;
					}

					WriteFilterNode(node, childNode, writer);
				}

				writer.WriteEndElement();
			}
			else if (filter != null && filter.ContainsAggregationFunctions())
			{
				// nothing
			}
			else if (filter != null)
			{
				WriteFilterNode(node, filter, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Dispatches a filter node: operator nodes become nested LinkOp elements, leaf nodes
		/// become Field elements, and any other node type throws NotSupportedException.
		/// </summary>
		void WriteFilterNode(IQueryNode queryNode, IFilterNode filterNode, System.Xml.XmlWriter writer)
		{
			if (filterNode == null)
			{
				throw new ArgumentNullException("filterNode");
			}

			var operatorNode = filterNode as FilterOperatorNode;
			if (operatorNode != null)
			{
				WriteFilterNode(queryNode, operatorNode, writer);
				return;
			}

			var leafNode = filterNode as FilterLeafNode;
			if (leafNode == null)
			{
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unsupported filter node type '{0}'.", filterNode.GetType().FullName));
			}

			WriteFilterNode(queryNode, leafNode, writer);
		}

		/// <summary>
		/// Writes one comparison as a Field element (base info area id, field id, data type)
		/// containing a Condition with the comparison operator, any l-value function, and either a
		/// second field or a constant value.
		/// </summary>
		void WriteFilterNode(IQueryNode queryNode, FilterLeafNode leafNode, System.Xml.XmlWriter writer)
		{
			if (queryNode == null)
			{
				throw new ArgumentNullException("queryNode");
			}

			if (leafNode == null)
			{
				throw new ArgumentNullException("leafNode");
			}

			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (leafNode.LValue == null)
			{
				throw new ArgumentException("A filter node without an l-value cannot be written to xml.");
			}

			// Only a field reference is accepted on the left; the field id selects the field
			// schema whose data type steers how the value is written.
			var lvalue = leafNode.LValue as FieldIdFilterValue;
			if (lvalue == null)
			{
				throw new ArgumentException("The l-value of a filter node must contain a field id.");
			}

			int fieldId = lvalue.FieldId;

			IInfoAreaSchema infoAreaSchema = _schema[queryNode.InfoAreaId];
			IFieldSchema fieldSchema = infoAreaSchema[fieldId];

			writer.WriteStartElement("Field");
			writer.WriteAttributeString("short", infoAreaSchema.BaseInfoAreaId());
			writer.WriteAttributeString("fid", System.Xml.XmlConvert.ToString(fieldId));
			writer.WriteAttributeString("type", QueryFormatTools.DataTypeToString(fieldSchema.DataType));

			writer.WriteStartElement("Condition");

			writer.WriteElementString("CompOp", Filter.ToString(leafNode.Operator));

			WriteFilterValueFunction(lvalue, writer);

			IFilterValue rvalue = leafNode.RValue;
			if (rvalue == null)
			{
				throw new ArgumentException("A filter node without an r-value cannot be written to xml.");
			}

			// A field on the right makes this a field-to-field comparison: FieldCompare is set and
			// the other field is written against the same info area as the left one.
			var fieldIdFilterValue = rvalue as FieldIdFilterValue;
			if (fieldIdFilterValue != null)
			{
				writer.WriteElementString("FieldCompare", System.Xml.XmlConvert.ToString(true));

				writer.WriteStartElement("Field");
				writer.WriteAttributeString("short", infoAreaSchema.BaseInfoAreaId());
				writer.WriteAttributeString("fid", System.Xml.XmlConvert.ToString(fieldIdFilterValue.FieldId));
				writer.WriteEndElement();
			}
			else
			{
				var valueFilterValue = rvalue as ConstantFilterValue;
				if (valueFilterValue != null)
				{
					WriteFilterValue(valueFilterValue, writer, fieldSchema);
				}
				else
				{
					throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unsupported field value of type '{0}'.", rvalue.GetType().FullName));
				}
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// No function writes nothing; otherwise the registered function for the value writes its
		/// own XML, before the table and value parts.
		/// </summary>
		static void WriteFilterValueFunction(FieldIdFilterValue filterValue, System.Xml.XmlWriter writer)
		{
			if (filterValue.Function == FilterValueFunction.None)
			{
				return;
			}

			FilterValueFunctions.GetFunction(filterValue.Function).ValueToXml(filterValue, writer);
		}

		void WriteFilterNode(IQueryNode queryNode, IFilterOperatorNode operatorNode, System.Xml.XmlWriter writer)
		{
			if (queryNode == null)
			{
				throw new ArgumentNullException("queryNode");
			}

			if (operatorNode == null)
			{
				throw new ArgumentNullException("operatorNode");
			}

			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("LinkOp");
			writer.WriteAttributeString("op", operatorNode.Operator.ToString().ToUpper(CultureInfo.CurrentCulture));

			foreach (IFilterNode childNode in operatorNode.Children)
			{
				WriteFilterNode(queryNode, childNode, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Turns a constant into a Value element: either as element text or, via
		/// WriteAttributeFilterValue, as a value attribute, depending on the field's data type and
		/// whether the constant is a user-defined parameter.
		/// </summary>
		void WriteFilterValue(ConstantFilterValue filterValue, System.Xml.XmlWriter writer, IFieldSchema fieldSchema)
		{
			var rawValue = filterValue.Value;
			var value = rawValue == null ? string.Empty : rawValue.ToString();
			ExpressionType valueExpressionType = Expressions.GetExpressionType(value);


			// When the constant is a user-defined parameter that has a value bound, the bound
			// value is written instead; valueExpressionType stays UserDefinedParameter, so unless
			// a data-type case returns first, it ends in the attribute form.
			if (valueExpressionType == ExpressionType.UserDefinedParameter && filterValue.ParameterValue != null)
			{
				rawValue = filterValue.ParameterValue;
				value = rawValue == null ? string.Empty : rawValue.ToString();
			}

			switch (fieldSchema.DataType)
			{
				// handle yes/no values

				case FieldDataType.Boolean:
					// Plain string booleans are normalised: a string counts as true if
					// FilterStringToValue yields true or it equals XmlTools.TrueString ordinally,
					// and is then written as XmlTools.TrueString or XmlTools.FalseString in
					// element text. Any other expression type goes to the attribute form.
					if (valueExpressionType == ExpressionType.String)
					{
						var stringValue = rawValue as string;
						if (stringValue != null)
						{
							rawValue = (bool)FilterTools.FilterStringToValue(_services, stringValue, fieldSchema) || String.CompareOrdinal(stringValue, XmlTools.TrueString) == 0;
						}


						if (rawValue is bool)
						{
							value = (bool)rawValue ? XmlTools.TrueString : XmlTools.FalseString;
						}


						writer.WriteElementString("Value", value);
						return;
					}

					WriteAttributeFilterValue(writer, value);
					return;

				case FieldDataType.Long:
					// Long fields that IsRepField reports true for take the attribute form; other
					// long fields fall through to the generic writing at the end.
					if (fieldSchema.IsRepField())
					{
						WriteAttributeFilterValue(writer, value);
						return;
					}

					break;

				case FieldDataType.Date:

					var stringDateValue = rawValue as string;
					DateTime dateTimeValue;
					// An eight-digit year-month-day string is parsed exactly; only a DateTime
					// value is then reformatted through the type converter for the field's XML
					// date type.
					if (stringDateValue != null && DateTime.TryParseExact(stringDateValue, "yyyyMMdd", null, DateTimeStyles.None, out dateTimeValue))
					{
						rawValue = dateTimeValue;
					}


					if (rawValue is DateTime)
					{
						try
						{
							value = _typeConverter.ToString((DateTime)rawValue, fieldSchema.ToDateStringTypeXml());
						}
						catch (FormatException)
						{
						}
					}

					break;

				case FieldDataType.EnumData:
				case FieldDataType.CatalogValue:
					// The catalog value is parsed into code and text, with an optional parent. The
					// parent is written as ParentValue only if it has a code or text and its code
					// is a plain string rather than an expression.
					ParsedCatalogFilterValue catalogValue = FilterTools.ParseCatalogFilterValue(_services, fieldSchema, value, false);
					ParsedCatalogFilterValue parentCatalogValue = catalogValue.Parent;
					if (parentCatalogValue != null && parentCatalogValue.HasCodeOrText() && Expressions.GetExpressionType(parentCatalogValue.Code) == ExpressionType.String)
					{
						WriteCatalogFilterValue(writer, "ParentValue", parentCatalogValue);
					}

					// A Wildcards flag is emitted when the catalog text contains wildcards, ahead
					// of the Value element.
					if (Expressions.ContainsWildcards(catalogValue.Text))
					{
						writer.WriteElementString("Wildcards", System.Xml.XmlConvert.ToString(true));
					}

					WriteCatalogFilterValue(writer, "Value", catalogValue);
					return;

				case FieldDataType.Time:
					var stringTimeValue = rawValue as string;
					if (stringTimeValue != null)
					{
						// A four-character time is given a colon first, for example "0930" becomes
						// "09:30", so TimeSpan.TryParse reads it as nine hours thirty; the
						// TimeSpan is then formatted with the five-character-with-seconds type.
						if (stringTimeValue.Length == 4)
						{
							stringTimeValue = stringTimeValue.Substring(0, 2) + ":" + stringTimeValue.Substring(2, 2);
						}


						TimeSpan timespan;
						if (TimeSpan.TryParse(stringTimeValue, out timespan))
						{
							rawValue = timespan;
						}
					}


					if (rawValue is TimeSpan)
					{
						try
						{
							var timeValue = (TimeSpan)rawValue;
							value = _typeConverter.ToString(timeValue, TypeConverterTimeStringType.FiveCharWithSeconds);
						}
						catch (FormatException)
						{
						}
					}
					break;
			}



			// Values that fell through the switch are written as element text, unless they are
			// user-defined parameters, which take the attribute form.
			if (valueExpressionType != ExpressionType.UserDefinedParameter)
			{
				// A value carrying the "$flag=4096;" prefix gets a HierarchyCode element and the
				// prefix removed, so the rest of the string is written as the value.
				if (value.StartsWith("$flag=4096;", StringComparison.CurrentCulture))
				{
					writer.WriteElementString("HierarchyCode", "true");
					value = value.Substring("$flag=4096;".Length);
				}

				writer.WriteElementString("Value", value);
			}
			else
			{
				WriteAttributeFilterValue(writer, value);
			}
		}

		static void WriteAttributeFilterValue(System.Xml.XmlWriter writer, string value, string elementName = null)
		{
			writer.WriteStartElement(elementName ?? "Value");
			writer.WriteAttributeString("value", value);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing when the catalog value has neither code nor text. Otherwise the code goes
		/// into a value attribute and the text becomes the element content.
		/// </summary>
		static void WriteCatalogFilterValue(System.Xml.XmlWriter writer, string elementName, ParsedCatalogFilterValue catalogValue)
		{
			if (!catalogValue.HasCodeOrText())
			{
				return;
			}

			writer.WriteStartElement(elementName);
			if (catalogValue.Code != null)
			{
				// Codes starting with "xk" or "desc" are written with a "#" in front, for example
				// "xk12" becomes "#xk12"; other codes are written unchanged.
				if (catalogValue.Code.StartsWith("xk") || catalogValue.Code.StartsWith("desc"))
				{
					writer.WriteAttributeString("value", "#" + catalogValue.Code);
				}
				else writer.WriteAttributeStringIfNotNull("value", catalogValue.Code);
			}
			else
			{
				writer.WriteAttributeStringIfNotNull("value", catalogValue.Code);
			}

			writer.WriteStringIfNotNull(catalogValue.Text);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Dispatches a complex filter part: operator nodes spread their children with bracket
		/// markers, leaves become ComplexFilter elements, other node types throw.
		/// </summary>
		void WriteComplexFilterNode(IQueryNode queryNode, IFilterNode filterNode, System.Xml.XmlWriter writer, BracketType bracketType)
		{
			if (filterNode == null)
			{
				throw new ArgumentNullException("filterNode");
			}

			var operatorNode = filterNode as IFilterOperatorNode;
			if (operatorNode != null)
			{
				WriteComplexFilterNode(queryNode, operatorNode, writer);
				return;
			}

			var leafNode = filterNode as FilterLeafNode;
			if (leafNode == null)
			{
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unsupported filter node type '{0}'.", filterNode.GetType().FullName));
			}

			WriteComplexFilterNode(queryNode, leafNode, writer, bracketType);
		}

		/// <summary>
		/// Only the first and last child get brackets: with three children the types are Open,
		/// None, Close, so the FOp values of the leaves mark the group's start and end.
		/// </summary>
		void WriteComplexFilterNode(IQueryNode queryNode, IFilterOperatorNode operatorNode, System.Xml.XmlWriter writer)
		{
			int i = 0;
			int count = operatorNode.Children.Count;
			foreach (IFilterNode childNode in operatorNode.Children)
			{
				BracketType bracketType;
				if (i == 0)
				{
					bracketType = BracketType.Open;
				}
				else if (i == count - 1)
				{
					bracketType = BracketType.Close;
				}
				else
				{
					bracketType = BracketType.None;
				}

				WriteComplexFilterNode(queryNode, childNode, writer, bracketType);
				i++;
			}
		}

		/// <summary>
		/// Link types that produce summaries put the output fields in SumFields; every other link
		/// type uses DataFields.
		/// </summary>
		static void WriteFields(IQueryNode node, System.Xml.XmlWriter writer)
		{
			var queryLinkType = node.LinkType;
			if (queryLinkType == QueryLinkType.DetailedListWithDetailedSummaryInfo ||
				queryLinkType == QueryLinkType.SummaryOnly || 
				queryLinkType == QueryLinkType.SummaryOnlyWithOrderBy)
			{
				writer.WriteStartElement("SumFields");
			}
			else
			{
				writer.WriteStartElement("DataFields");
			}

			var statement = node.Statement;
			// The statement's field lists cover all tables, so each node keeps only the fields
			// whose alias matches its own alias ordinally, which is case-sensitive. Non-field
			// columns are skipped.
			foreach (var field in statement.OutputFields)
			{
				if (field.FieldId.ToFieldCategory() == FieldCategory.NonFieldColumn)
				{
					continue;
				}

				if (String.CompareOrdinal(field.Alias, node.Alias) == 0)
				{
					WriteField(node, field, writer);
				}
			}

			writer.WriteEndElement();

			var sortFields = statement.SortFields;
			// A null sort list writes no SortFields element; an empty one writes an empty element.
			if (sortFields == null)
			{
				return;
			}

			writer.WriteStartElement("SortFields");

			foreach (var sortField in sortFields)
			{
				if (String.CompareOrdinal(sortField.Alias, node.Alias) == 0)
				{
					WriteField(node, sortField, writer);
				}
			}

			writer.WriteEndElement();
		}

		static void WriteField(IQueryNode node, IQueryField field, System.Xml.XmlWriter writer)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			if (field == null)
			{
				throw new ArgumentNullException("field");
			}

			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}


			writer.WriteStartElement("Field");
			writer.WriteAttributeString("short", node.InfoAreaId.ToBaseInfoAreaId());
			writer.WriteAttributeString("fid", System.Xml.XmlConvert.ToString(field.FieldId));

			if (field.Attributes != null)
			{
				string value;
				
				// FormatFlag1 and FormatFlag2 are copied from the field attributes only when
				// present; a field without attributes becomes a bare Field element.
				if (field.Attributes.TryGetValue("FormatFlag1", out value))
				{
					writer.WriteElementString("FormatFlag1", value);
				}
				
				if (field.Attributes.TryGetValue("FormatFlag2", out value))
				{
					writer.WriteElementString("FormatFlag2", value);
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Sort fields always get a FormatFlag2, built from the attribute value and the sort
		/// settings.
		/// </summary>
		static void WriteField(IQueryNode node, IQuerySortField field, System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("Field");
			writer.WriteAttributeString("short", node.InfoAreaId.ToBaseInfoAreaId());
			writer.WriteAttributeString("fid", System.Xml.XmlConvert.ToString(field.FieldId));

			int formatFlag2 = 0;
			if (field.Attributes != null)
			{
				string value;
				if (field.Attributes.TryGetValue("FormatFlag1", out value))
				{
					writer.WriteElementString("FormatFlag1", value);
				}

				if (field.Attributes.TryGetValue("FormatFlag2", out value))
				{
					// The FormatFlag2 attribute seeds the bits; the sort settings are ORed into
					// it.
					formatFlag2 = value.TryParseInt32();
				}
			}

			if (field.SortOrder == SortOrder.Descending)
			{
				// Sort settings are mapped onto FormatFlag2 bits: descending sets 1, field flag 2
				// sets 2, and field flag 16 sets 4. For example, an attribute of "8" on a
				// descending field with flag 16 gives 8 | 1 | 4 = 13.
				formatFlag2 |= 0x1;
			}

			if (((int)field.Flags & 2) == 2)
			{
				formatFlag2 |= 2;
			}

			if (((int)field.Flags & 16) == 16)
			{
				formatFlag2 |= 4;
			}

			writer.WriteElementString("FormatFlag2", System.Xml.XmlConvert.ToString(formatFlag2));
			writer.WriteEndElement();
		}
		static void WriteComplexFilterNode(IQueryNode queryNode, FilterLeafNode leafNode, System.Xml.XmlWriter writer, BracketType bracketType)
		{
			writer.WriteStartElement("ComplexFilter");

			var parent = leafNode.Parent;
			// A leaf with no parent is treated like an AND child. AND and OR both map to VOp "1",
			// ANDNOT maps to "2", and any other operator throws.
			BooleanOperator @operator = parent == null ? BooleanOperator.And : parent.Operator;
			switch (@operator)
			{
				default:
					throw new NotSupportedException(
						String.Format(CultureInfo.InvariantCulture, "Operator '{0}' is not supported on complex filter leaf nodes.", @operator));

				case BooleanOperator.And:
				case BooleanOperator.Or:
					writer.WriteElementString("VOp", "1");
					break;

				case BooleanOperator.AndNot:
					writer.WriteElementString("VOp", "2");
					break;
			}

			// The bracket type sets FOp: Open gives "18", Close gives "19", and anything else
			// gives "0".
			switch (bracketType)
			{
				default:
					writer.WriteElementString("FOp", "0");
					break;

				case BracketType.Open:
					writer.WriteElementString("FOp", "18");
					break;

				case BracketType.Close:
					writer.WriteElementString("FOp", "19");
					break;
			}

			writer.WriteElementString("CompOp", Filter.ToString(leafNode.Operator));
			// The left part is written before the right part; both are wrapped in
			// ComplexFilterPart elements.
			writer.WriteElementString("Case", "0");

			WriteComplexLValue(queryNode, leafNode.LValue, writer);

			WriteComplexRValue(queryNode, leafNode.RValue, writer);

			writer.WriteEndElement();
		}

		[SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming")]
		static void WriteComplexRValue(IQueryNode queryNode, IFilterValue rightValue, System.Xml.XmlWriter writer)
		{
			if (queryNode == null)
			{
				throw new ArgumentNullException("queryNode");
			}


			if (rightValue == null)
			{
				throw new ArgumentNullException("rightValue");
			}


			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}


			// Only constants are allowed on the right; field comparisons are not supported in
			// complex filters.
			var constantFilterValue = rightValue as ConstantFilterValue;
			if (constantFilterValue == null)
			{
				throw new NotSupportedException("The r-value of a complex filter must be a constant value.");
			}


			writer.WriteStartElement("Rvalue");
			writer.WriteStartElement("ComplexFilterPart");
			writer.WriteElementString("FOp", "-5");
			writer.WriteElementString("Attr", "0");
			writer.WriteElementString("Case", "0");



			string sourceValue = constantFilterValue.Value.ToString();

			// A constant that parses as an expression is written in a value attribute; a plain
			// string goes into DoubleVal as text.
			if (Expressions.GetExpressionType(sourceValue) != ExpressionType.String)
			{
				writer.WriteStartElement("Value");
				writer.WriteAttributeString("value", sourceValue);
				writer.WriteEndElement();
			}
			else
			{
				writer.WriteElementString("DoubleVal", sourceValue);
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		[SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming")]
		static void WriteComplexLValue(IQueryNode queryNode, IFilterValue leftValue, System.Xml.XmlWriter writer)
		{
			if (leftValue == null)
			{
				throw new ArgumentNullException("leftValue");
			}


			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("Lvalue");

			writer.WriteStartElement("ComplexFilterPart");

			// The left side must be a field reference, because its function and field id make up
			// the written part.
			var lvalue = leftValue as FieldIdFilterValue;
			if (lvalue == null)
			{
				throw new NotSupportedException("The l-value of a complex filter must be a field.");
			}

			WriteFilterValueFunction(lvalue, writer);

			writer.WriteStartElement("Table");
			writer.WriteAttributeString("short", queryNode.InfoAreaId.ToBaseInfoAreaId());
			writer.WriteEndElement();

			// A Count function leaves out the Field element, so only the table is named for it.
			if (lvalue.Function != FilterValueFunction.Count)
			{
				writer.WriteStartElement("Field");
				writer.WriteAttributeString("fid", System.Xml.XmlConvert.ToString(lvalue.FieldId));
				writer.WriteEndElement();
			}

			writer.WriteElementString("Attr", "0");
			writer.WriteElementString("Case", "0");
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
	}
}
