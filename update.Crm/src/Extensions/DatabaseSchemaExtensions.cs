/*
 * Extension methods on IDatabaseSchema that convert between info area ids or names and numeric
 * info area indexes, and that find field schemas from a FieldUid, from an info area id with a
 * field id or field name, or from an "InfoArea/Field" string. Most lookups come in two forms. The
 * strict form throws UnknownInfoAreaException or leaves a missing entry to the schema indexers,
 * while the tolerant form returns false, null or -1 instead. The class has no fields, so the
 * methods share no state and can be called in any order.
 */
using update.Crm.Contracts;
using System;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
  public static class DatabaseSchemaExtensions
  {
    /// <summary>
    /// Looks up the id or name with TryGetInfoArea on the schema it is given and returns that info
    /// area's canonical InfoAreaId; unlike TryGetInfoAreaIndex, it does not switch to the parent
    /// schema first.
    /// </summary>
    public static bool TryGetInfoAreaId(this IDatabaseSchema schema, string infoAreaIdOrName, out string infoAreaId)
    {
      // infoAreaId is null whenever the result is false.
      infoAreaId = null;

      IInfoAreaSchema infoAreaSchema;
      if (!schema.TryGetInfoArea(infoAreaIdOrName, out infoAreaSchema))
        return false;

      infoAreaId = infoAreaSchema.InfoAreaId;
      return true;
    }


    /// <summary>
    /// Strict counterpart of ToInfoAreaIdOrDefault: an index the schema does not know raises
    /// UnknownInfoAreaException, and the message includes that index.
    /// </summary>
    public static string ToInfoAreaId(this IDatabaseSchema schema, int infoAreaIndex)
    {
      string infoAreaIdOrName;
      if (!schema.TryGetInfoAreaId(infoAreaIndex, out infoAreaIdOrName))
      {
        string message = string.Format(CultureInfo.InvariantCulture, "'ToInfoAreaId' failed because no info area with index '{0}' is available.", infoAreaIndex);
        throw new UnknownInfoAreaException(message);
      }

      return infoAreaIdOrName;
    }


    public static string ToInfoAreaIdOrDefault(this IDatabaseSchema schema, int infoAreaIndex)
    {
      // A negative index returns null without a lookup; an unknown index gives what
      // TryGetInfoAreaId leaves in the out value.
      if (infoAreaIndex < 0)
        return null;

      string infoAreaIdOrName;
      schema.TryGetInfoAreaId(infoAreaIndex, out infoAreaIdOrName);
      return infoAreaIdOrName;
    }


    /// <summary>
    /// Uses the schema indexer, so the info area must exist; the result is the info area's
    /// BaseInfoAreaIndex, not its own InfoAreaIndex.
    /// </summary>
    public static int ToBaseInfoAreaIndex(this IDatabaseSchema schema, string infoAreaId)
    {
      return schema[infoAreaId].BaseInfoAreaIndex();
    }

    /// <summary>
    /// Wraps TryGetInfoAreaIndex, so it also reads from the parent schema and throws
    /// ArgumentNullException on a null or empty name; an unknown name raises
    /// UnknownInfoAreaException.
    /// </summary>
    public static int ToInfoAreaIndex(this IDatabaseSchema schema, string infoAreaIdOrName)
    {
      int infoAreaIndex;
      if (!schema.TryGetInfoAreaIndex(infoAreaIdOrName, out infoAreaIndex))
      {
        string message = string.Format(CultureInfo.InvariantCulture, "'ToInfoAreaIndex' failed because no info area with id '{0}' is available.", infoAreaIdOrName);
        throw new UnknownInfoAreaException(message);
      }

      return infoAreaIndex;
    }

    public static bool TryGetInfoAreaIndex(this IDatabaseSchema schema, string infoAreaIdOrName, out int infoAreaIndex)
    {
      // The lookup always goes to the parent schema when there is one.
      if (schema.Parent != null)
        schema = schema.Parent;

      // Every false result leaves -1 in the out value.
      infoAreaIndex = -1;

      // An empty name throws ArgumentNullException as well, not only a null one.
      if (string.IsNullOrEmpty(infoAreaIdOrName))
        throw new ArgumentNullException("infoAreaIdOrName");

      {
        IInfoAreaSchema infoAreaSchema;
        if (!schema.TryGetInfoArea(infoAreaIdOrName, out infoAreaSchema))
          return false;

        infoAreaIndex = infoAreaSchema.InfoAreaIndex;
        return true;
      }
    }


    /// <summary>
    /// Nothing here checks that the info area or field exists, unlike GetOrDefault; the two
    /// indexers decide what happens when either is missing.
    /// </summary>
    [NotNull]
    public static IFieldSchema Get(this IDatabaseSchema schema, FieldUid field)
    {
      return schema[field.InfoAreaId][field.FieldId];
    }


    [NotNull]
    public static IFieldSchema Get(this IDatabaseSchema schema, string infoAreaId, int fieldId)
    {
      return schema[infoAreaId][fieldId];
    }


    /// <summary>
    /// Turns the field name into a field id with ToFieldId before the field indexer is used.
    /// </summary>
    [NotNull]
    public static IFieldSchema Get(this IDatabaseSchema schema, string infoAreaId, string fieldName)
    {
      IInfoAreaSchema infoAreaSchema = schema[infoAreaId];
      return infoAreaSchema[infoAreaSchema.ToFieldId(fieldName)];
    }


    [NotNull]
    public static IFieldSchema GetField(this IDatabaseSchema schema, string infoAreaIdAndField)
    {
      // Expects "InfoArea/Field"; without a slash null is returned, but only after the info area
      // lookup has run.
      var result = infoAreaIdAndField.Split(new[] {'/'});

      // For "FI/Name" the split gives result[0] "FI" and result[1] "Name"; anything after a second
      // slash is ignored.
      IInfoAreaSchema infoAreaSchema = schema[result[0]];

      if (result.Length <= 1)
        return null;

      // The id is checked against FieldIds before it is used, so only ids that the info area lists
      // reach the field indexer.
      int fieldId = infoAreaSchema.ToFieldId(result[1]);

      // An unknown field name returns null, not an exception.
      if (!infoAreaSchema.FieldIds.Contains(fieldId))
        return null;

      return infoAreaSchema[infoAreaSchema.ToFieldId(result[1])];
    }


    [CanBeNull]
    public static IFieldSchema GetOrDefault(this IDatabaseSchema schema, string infoAreaId, int fieldId)
    {
      // A missing info area, or a field id that the info area lacks, gives null.
      IInfoAreaSchema infoArea;
      if (!schema.TryGetInfoArea(infoAreaId, out infoArea))
        return null;

      IFieldSchema field;
      if (infoArea.TryGetField(fieldId, out field))
        return field;

      return null;
    }

    [CanBeNull]
    public static IFieldSchema GetOrDefault(this IDatabaseSchema schema, FieldUid field)
    {
      // An invalid FieldUid returns null before any schema lookup is made.
      if (!field.IsValid)
        return null;

      IInfoAreaSchema infoArea;
      if (!schema.TryGetInfoArea(field.InfoAreaId, out infoArea))
        return null;

      IFieldSchema fieldSchema;
      if (infoArea.TryGetField(field.FieldId, out fieldSchema))
        return fieldSchema;

      return null;
    }


    [CanBeNull]
    public static IFieldSchema GetOrDefault(this IDatabaseSchema schema, string infoAreaId, string fieldName)
    {
      IInfoAreaSchema infoArea;
      if (!schema.TryGetInfoArea(infoAreaId, out infoArea))
        return null;

      int fieldId;
      // Null is returned when either the name or the id is not found.
      if (infoArea.TryGetFieldId(fieldName, out fieldId))
      {
        IFieldSchema fieldSchema;
        if (infoArea.TryGetField(fieldId, out fieldSchema))
          return fieldSchema;
      }
      else
        return null;

      return null;
    }
  }
}
