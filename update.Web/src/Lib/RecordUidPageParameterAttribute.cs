/*
 * Marks a property or field as a page parameter that holds a record uid, and reads that uid from
 * the request parameter dictionary. Parse tries the parameter name, uid by default, and then
 * DeprecatedName when one is set. A name is either a single key whose value is the whole uid text,
 * or two keys joined by a slash that hold the info area id and the record id separately.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Web.Base;

namespace update.Web.Lib
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RecordUidPageParameterAttribute : PageParameterAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordUidPageParameterAttribute"/> class
        /// </summary>
        public RecordUidPageParameterAttribute()
        {
            Name = "uid";
        }

        #region Protected methods

        /// <inheritdoc/>
        protected override object Parse(IDictionary<string, object> parameters, string name, Type type)
        {
            // Ignores the name and type arguments and reads the Name property instead.
            var result = Parse(parameters, Name);
            if (result == null && DeprecatedName != null)
            {
                result = Parse(parameters, DeprecatedName);
            }
            return result;
        }

        #endregion // Protected methods

        #region Private methods

        private static object Parse(IDictionary<string, object> parameters, string name)
        {
            // Only the first slash splits the name, so area/rec/x gives the keys area and rec/x.
            var index = name.IndexOf('/');
            if (index < 0)
            {
                object value;
                if (parameters.TryGetValue(name, out value))
                {
                    // The value must be a string, because any other type fails this cast.
                    return RecordUid.Parse((string)value);
                }
                return null;
            }

            var infoAreaIdKey = name.Substring(0, index);
            var recordIdKey = name.Substring(index + 1);
            object infoAreaIdObject;
            object recordIdObject;
            string infoAreaId = null;
            string recordIdText = null;
            if (parameters.TryGetValue(infoAreaIdKey, out infoAreaIdObject))
            {
                infoAreaId = infoAreaIdObject as string; // can by null;
            }
            if (parameters.TryGetValue(recordIdKey, out recordIdObject))
            {
                recordIdText = recordIdObject as string; // can by null;
            }
            // Null is returned only when both parts are missing or empty; otherwise a uid is built
            // even when one part is null, so a name area/rec with only rec present gives a uid
            // with a null info area id.
            if (string.IsNullOrEmpty(infoAreaId) && string.IsNullOrEmpty(recordIdText))
            {
                return null;
            }
            return new RecordUid
            {
                InfoAreaId = infoAreaId,
                RecordId = RecordId.FromString(recordIdText)
            };
        }

        #endregion // Private methods
    }
}
