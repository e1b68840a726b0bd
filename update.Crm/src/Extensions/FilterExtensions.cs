/*
 * Helpers for filter trees that identify which field a filter value refers to, by name or by
 * numeric id. They classify constant values as expressions, walk leaf nodes to hand each value to
 * a callback with its context, and evaluate leaf expressions in place. Evaluation can swap leaves
 * for new nodes, and each resulting node is prepared with the same services and context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Data;
using update.Crm.Filters;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Extensions
{
  public static class FilterExtensions
  {
    #region Filter tools

    #region A - IsField

    /// <summary>
    /// Tests if the value represents the given field
    /// </summary>
    /// <returns>true/false</returns>
    /// <exception cref="ArgumentNullException"/>
    public static bool IsField(this IFilterValue value, [NotNull] IFieldSchema field)
    {
      // A null field throws, but a null value simply yields false.
      if (field == null)
      {
        throw new ArgumentNullException("field");
      }

      if (value == null) return false;

      // Values that carry a field name are matched only by name, ordinally and case-sensitively.
      // Only when the value has no name does the numeric FieldId decide.
      INamedField f = value as INamedField;
      if (f != null)
      {
        return (string.CompareOrdinal(f.FieldName, field.Name) == 0);
      }
      else
      {
        FieldIdFilterValue fiv = value as FieldIdFilterValue;
        return (fiv != null && fiv.FieldId == field.FieldId);
      }
    }

    public static bool IsSameField(this IFilterValue value, IFilterValue otherValue)
    {
      if (value == null || otherValue == null)
        return false;

      // Namen-Quotierung prüfen
      {
        // Two named values are compared by name alone. If only one is named, the check falls
        // through to the id comparison below.
        INamedField f1 = value as INamedField;
        INamedField f2 = otherValue as INamedField;

        if (f1 != null && f2 != null)
        {
          return (string.CompareOrdinal(f1.FieldName, f2.FieldName) == 0);
        }
      }

      // An dieser Stelle sind wir gezwungen, die FilterValues vom Typ FieldIdFilterValue vorauszusetzen. Wenn nicht
      // wird false geliefert.
      FieldIdFilterValue fiv1 = value as FieldIdFilterValue;
      FieldIdFilterValue fiv2 = otherValue as FieldIdFilterValue;

      if (fiv1 == null || fiv2 == null)
        return false;

      // Both values must be pure id values here. If either also carries a name, the result is
      // false, so a named value never matches an id-only value by FieldId.
      return !(fiv1 is INamedField || fiv2 is INamedField) && (fiv1.FieldId == fiv2.FieldId);
    }


    /// <summary>
    /// Liefert -1, falls value null ist, bzw. die Id des Feldschemas, falls value vom Typ FieldIdFilterValue ist.
    /// Wenn keine der Bedingungen erfüllt wird, wird ebenfalls -1 geliefert.
    /// </summary>
    public static int GetFieldIdOrDefault(this IFilterValue value)
    {
      // The result is -1 both for null and for non-id values, so callers cannot tell these cases
      // apart.
      if (value == null) return -1;

      FieldIdFilterValue fiv = value as FieldIdFilterValue;
      return fiv != null 
        ? fiv.FieldId
        : -1;
    }

    #endregion

    #region B - IsUserDefinedParameter

    public static bool IsUserDefinedParameter(this IFilterValue value)
    {
      ConstantFilterValue cfv = value as ConstantFilterValue;
      if (cfv == null)
        return false;

      // Only constant values are checked; any other value type is never a parameter.
      return ((cfv.Value as string).GetExpressionType() == ExpressionType.UserDefinedParameter);
    }


    public static bool IsExpression(this IFilterValue value)
    {
      ConstantFilterValue cfv = value as ConstantFilterValue;
      if (cfv == null)
        return false;

      return ((cfv.Value as string).GetExpressionType() != ExpressionType.None);
    }

    #endregion


    #region C - Prepare, ForAllFilterValues...

    public static void Prepare(this IFilterNode node, IServiceLocator services, string infoAreaId)
    {
      // This wraps the info area id in a fresh context, leaving the other context members at their
      // defaults.
      node.Prepare(services, new FilterNodePrepareContext { InfoAreaId = infoAreaId });
    }


    public static void ForAllFilterValues(this IFilterNode node, IFilterNodePrepareContext context, Action<FieldUid, IFilterValue> action)
    {
      foreach (FilterLeafNode leafNode in node.LeafNodes())
      {
        leafNode.ForAllFilterValues(context, (vc, v) =>
        {
          FieldUid actualField = new FieldUid(vc.InfoAreaId, vc.FieldId);
          action(actualField, v);
        });
      }
    }


    public static void ForAllFilterValues(this FilterLeafNode node, IFilterNodePrepareContext context, Action<IFilterValuePrepareContext, IFilterValue> action)
    {
      FilterValuePrepareContext vc = new FilterValuePrepareContext(context);

      // Each side is visited with the opposite side's field id. In "field 5 = 'abc'", the left
      // value sees -1, because a constant has no id, while the constant 'abc' sees 5, so a
      // constant is handled as belonging to the field it is compared with.
      vc.FieldId = node.RValue.GetFieldIdOrDefault();
      action(vc, node.LValue);

      vc.FieldId = node.LValue.GetFieldIdOrDefault();
      action(vc, node.RValue);
    }
    #endregion

    #region D - EvaluateExpression

    /// <summary>
    /// Evaluiert die Ausdrücke aller Blattknoten des Filters und liefert den (ggf. ersetzten) Filter.
    /// </summary>
    public static IFilterNode EvaluateExpression(this IFilterNode node, IServiceLocator services, IFilterNodePrepareContext context)
    {
      if (node == null)
      {
        return null;
      }

      IFilterNode result = node;
      // The leaves are copied into a list first, so replacing leaves in the tree does not disturb
      // the enumeration.
      foreach (FilterLeafNode leafNode in node.LeafNodes().ToList())
      {
        IFilterNode newLeaf = leafNode.EvaluateExpressions(services, context);
        if (newLeaf != null)
        {
          // A replacement node is prepared after it enters the tree; an unchanged leaf is prepared
          // as it is. This way every leaf ends up prepared either way.
          leafNode.Replace(newLeaf);
          newLeaf.Prepare(services, context);

          // When the whole filter is a single leaf that was replaced, the returned reference must
          // point to the replacement.
          if (leafNode == node)
            result = newLeaf;
        }
        else
        {
          leafNode.Prepare(services, context);
        }
      }

      return result;
    }
    #endregion

    #region E - Misc...

    public static FilterLeafNode FindNodeWithField(this IFilterNode filter, IFieldSchema fieldSchema)
    {
      // Only left values are checked, and the first match in LeafNodes order wins; null is
      // returned if none matches.
      return filter.LeafNodes().FirstOrDefault(leaf => leaf.LValue != null && leaf.LValue.IsField(fieldSchema));
    }


    public static IEnumerable<FilterLeafNode> NodesWithFieldId(this IFilterNode filter, IFieldSchema fieldSchema)
    {
      // Leaves are matched as in FindNodeWithField, but every matching leaf is returned, lazily.
      return filter.LeafNodes().Where(leaf => leaf.LValue != null && leaf.LValue.IsField(fieldSchema));
    }


    public static IEnumerable<IFilterValue> FilterValues(this FilterLeafNode filter)
    {
      if (filter.LValue != null)
        yield return filter.LValue;

      if (filter.RValue != null)
        yield return filter.RValue;
    }


    /// <summary>
    /// Pürft, ob der Ausdruck Aggregationsfunktionen enthält
    /// </summary>
    public static bool ContainsAggregationFunctions(this IFilterNode filter)
    {
      // Only left values that are id-based field values are inspected for an aggregation function.
      return filter.LeafNodes()
        .Select(leaf => leaf.LValue as FieldIdFilterValue)
        .Any(value => value != null && value.Function.IsAggregationFunction());
    }
    #endregion

    #endregion
      }
}
