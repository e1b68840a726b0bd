/*
 * Finds a FieldGroup's control by type and flattens a FieldControl's panel tree into sequences of
 * FieldInfo objects or field ids. The panel overload of GetFieldInfos walks the tree depth-first,
 * yielding a panel's own fields before recursing into its Children. The control, filter, alias and
 * id overloads all build on that walk. Most of these methods are iterators, so their null checks
 * and traversal run only when the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Extensions
{
    public static class FieldGroupExtensions
    {
        /// <summary>
        /// Returns the specified <paramref name="fieldControlType"/> identified field control form
        /// the <paramref name="fieldGroup"/> controls collection.
        /// </summary>
        /// <param name="fieldGroup">The <see cref="FieldGroup"/> containing the
        /// <see cref="FieldControl"/> the caller likes to retrieve.</param>
        /// <param name="fieldControlType">The <see cref="FieldControlType"/> identifying the desired
        /// <see cref="FieldControl"/>.</param>
        /// <returns>A <see cref="FieldControl"/> representing the control type specified by the caller
        /// or null, if no <see cref="FieldControl"/> of this type could be found.</returns>
        public static FieldControl GetControl(this FieldGroup fieldGroup, FieldControlType fieldControlType)
        {
            // A null group, or a null or empty Controls array, returns null; otherwise the first
            // control of the requested type is returned.
            if (fieldGroup == null || fieldGroup.Controls == null || fieldGroup.Controls.Length == 0)
                return null;

            return fieldGroup.Controls.FirstOrDefault(control => control.ControlType == fieldControlType);
        }

        public static bool IsEmpty(this FieldGroup fieldGroup)
        {
            // Only the first control's Panels are examined; a group whose first control has panels
            // but no fields is not empty.
            return fieldGroup == null || 
                fieldGroup.Controls == null || 
                fieldGroup.Controls.Length < 1 ||
                fieldGroup.Controls[0].Panels == null ||
                fieldGroup.Controls[0].Panels.Length == 0;
        }

        /// <summary>
        /// Enumerate the <see cref="FieldInfo.FieldId">IDs</see> found in the recursive <see cref="FieldPanel"/>
        /// hierarchy stored in the <paramref name="fieldGroup"/>.
        /// </summary>
        /// <returns><see cref="IEnumerable{T}"/> of <see cref="FieldInfo.FieldId">IDs</see> 
        ///    of type <see name="int"/> found in the <paramref name="fieldGroup"/> hierarchy.</returns>
        [NotNull]
        public static IEnumerable<int> GetFieldIds(this FieldGroup fieldGroup, FieldControlType fieldControlType)
        {
            FieldControl control = GetControl(fieldGroup, fieldControlType);
            if (control != null && control.Panels != null && control.Panels.Length != 0)
            {
                // When the first panel has no Fields the sequence is empty, even if later panels
                // do have fields.
                if (control.Panels[0].Fields == null)
                    yield break;

                foreach (FieldInfo fieldInfo in GetFieldInfos(control))
                    yield return fieldInfo.FieldId;
            }
        }

        [NotNull]
        public static IEnumerable<FieldInfo> GetFieldInfos(this FieldGroup fieldGroup, FieldControlType fieldControlType)
        {
            FieldControl control = fieldGroup.GetControl(fieldControlType);
            // A Search request falls back to the Details control when the group has no Search
            // control.
            if (control == null && fieldControlType == FieldControlType.Search)
                control = fieldGroup.GetControl(FieldControlType.Details);

            // control may still be null here; the FieldControl overload then yields an empty
            // sequence instead of throwing.
            return control.GetFieldInfos();
        }

        [NotNull]
        public static IEnumerable<FieldInfo> GetFieldInfos(this FieldControl control)
        {
            if (control != null)
            {
                if (control.Panels == null)
                    yield break;

                foreach (var panel in control.Panels)
                {
                    // Panels are visited in array order, each fully (including its children)
                    // before the next, so fields keep their declared order.
                    foreach (var fieldInfo in panel.GetFieldInfos())
                    {
                        yield return fieldInfo;
                    }
                }
            }
        }
        [NotNull]
        public static IEnumerable<FieldInfo> GetFieldInfos(this FieldControl control, Predicate<FieldInfo> filter)
        {
            if (control == null) yield break;

            IEnumerable<FieldInfo> fieldInfos = control.GetFieldInfos();
            // A null filter returns every field; the Predicate is wrapped in a lambda because
            // Where expects a Func.
            if (filter != null)
                fieldInfos = fieldInfos.Where(f => filter(f));

            foreach (FieldInfo fieldInfo in fieldInfos)
                yield return fieldInfo;
        }

        [NotNull]
        public static IEnumerable<int> GetFieldIds(this FieldControl control,string alias = "Root")
        {
            if (control == null) return Enumerable.Empty<int>();
            // Matches use string equality, so fields are kept only when Alias equals the given
            // alias exactly; with the default, only Root fields are returned.
            return GetFieldIds(control,fi => fi.Alias == alias);
        }

        [NotNull]
        public static IEnumerable<int> GetFieldIds(this FieldControl control,Predicate<FieldInfo> filter)
        {
            if (control != null)
            {
                if (control.Panels == null)
                    yield break;

                foreach (FieldInfo fieldInfo in control.GetFieldInfos(filter))
                    yield return fieldInfo.FieldId;                
            }
        }

        [NotNull]
        public static IEnumerable<FieldInfo> GetFieldInfos(this FieldPanel panel)
        {
            if (panel != null)
            {
                // A panel with null Fields yields nothing at all, and its Children are skipped
                // too, e.g. a panel with null Fields and two child panels produces an empty
                // sequence.
                if (panel.Fields == null)
                    yield break;

                foreach (FieldInfo fieldInfo in panel.Fields)
                    yield return fieldInfo;

                if (panel.Children != null)
                {
                    // ReSharper disable once LoopCanBeConvertedToQuery
                    foreach (FieldPanel childPanel in panel.Children)
                    {
                        // The recursion makes the order pre-order: a parent's own fields, then
                        // each child's fields with that child's descendants.
                        foreach (FieldInfo fieldInfo in childPanel.GetFieldInfos())
                            yield return fieldInfo;
                    }
                }
            } 
        }

        [NotNull]
        public static IEnumerable<string> GetAliases(this FieldControl control)
        {
            // GroupBy yields keys in order of first appearance, so this returns each distinct
            // alias once, including a null alias if any field has one.
            return control.GetFieldInfos().GroupBy(f => f.Alias)
                .Select(f => f.Key);
        }
    }
}
