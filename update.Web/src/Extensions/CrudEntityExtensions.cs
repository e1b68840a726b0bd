/*
 * Serializes a CRUD read entity and, recursively, its linked entities into a channel writer under
 * a businessObject element. Each pass covers only the entity's own fields, and there are three
 * passes. The first writes non-negative field ids into a values element keyed by id. The second
 * groups those ids per field name into namedValues. The third writes negative-id values, keyed by
 * field name, into virtualValues. Only values is always opened; the other two elements appear only
 * when they get content.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Lib;
using update.Crm;
using update.Configuration.Contracts;
using update.Crm.Contracts.Data;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Crm.Contracts.Schema;

namespace update.Web.Extensions
{
    internal static class CrudEntityExtensions
    {
        /// <summary>
        /// Returns without writing anything when the entity has no business object; a wrapper
        /// element opened by the caller, as in the linked loop, stays balanced because the caller
        /// closes it.
        /// </summary>
        public static void Feed(this ICrudReadEntity entity, IChannelWriter writer)
        {
            update.Crm.Contracts.BusinessObjects.IBusinessObject bo = entity.BusinessObject;
            if (bo == null)
            {
                return;
            }

            writer.WriteElementStart("businessObject");
            bo.Uid.Feed(writer);

            writer.WriteElementStart("values");
            foreach (ICrudReadField f in entity.Fields)
            {
                // Fields whose Parent is a different entity are skipped, here and in the two
                // passes below.
                if (f.Parent != entity)
                {
                    continue;
                }
                foreach (ICrudReadFieldValue v in f.Values)
                {
                    if (v.FieldId < 0)
                    {
                        continue;
                    }
                    // The key is the field id as a decimal string, e.g. FieldId 12 gives key "12".
                    writer.Write(v.FieldId.ToString(), v.Value);
                }
            }
            writer.WriteElementEnd();

            bool emittedNamedValues = false;

            foreach (ICrudReadField f in entity.Fields)
            {
                if (f.Parent != entity)
                {
                    continue;
                }
                string name = f.Field;
                // Collects the field's non-negative ids, dropping any id whose text equals the
                // field name. For example, field "Status" with ids 4 and 9 yields [4, 9], while
                // field "4" with id 4 yields nothing and the field is skipped.
                ICollection<int> values = f.Values.Where(v => v.FieldId >= 0 && v.FieldId.ToString() != name).Select(v => v.FieldId).ToList();
                if (values.Count <= 0)
                    continue;
                
                if (!emittedNamedValues)
                    writer.WriteElementStart("namedValues");
                emittedNamedValues = true;

                // A single id is written as a scalar under the field name; several ids are written
                // as an array.
                if (values.Count == 1)
                {
                    writer.Write(f.Field, values.First());
                }
                else
                {
                    writer.WriteArrayStart(f.Field);
                    foreach (int value in values)
                    {
                        writer.Write(value);
                    }
                    writer.WriteArrayEnd();
                }
            }

            if (emittedNamedValues)
                writer.WriteElementEnd();

            // The flag stays true until virtualValues is opened and turns false afterwards, which
            // is why the element is closed only when the flag ends false.
            bool emittedVirtualValues = true;
            foreach (ICrudReadField f in entity.Fields)
            {
                if (f.Parent != entity)
                {
                    continue;
                }
                // Entries named "$All", in any letter case, are left out of virtualValues only.
                if (!EmitReadField(f))
                    continue;
                foreach (ICrudReadFieldValue v in f.Values)
                {
                    if (v.FieldId >= 0)
                    {
                        continue;
                    }

                    if (emittedVirtualValues)
                    {
                        writer.WriteElementStart("virtualValues");
                        emittedVirtualValues = false;
                    }
                    writer.Write(f.Field, v.Value);
                }
            }
            if (!emittedVirtualValues)
                writer.WriteElementEnd();

            if (entity.Linked.Any())
            {
                writer.WriteElementStart("linked");
                foreach (ICrudReadEntity linked in entity.Linked)
                {
                    // A linked entity without a business object still produces its alias element
                    // and linkName, just with no businessObject inside.
                    writer.WriteElementStart(linked.Alias);
                    writer.Write("linkName", linked.LinkName);
                    linked.Feed(writer);
                    writer.WriteElementEnd();
                }
                writer.WriteElementEnd();
            }

            writer.WriteElementEnd();
        }

        static bool EmitReadField(ICrudReadField f)
        {
            if (String.Compare(f.Field, "$All", StringComparison.OrdinalIgnoreCase) == 0)
                return false;
            return true;
        }
    }
}
