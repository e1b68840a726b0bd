/*
 * Converts data at the workflow boundary. GetRecordParameter picks a record-uid parameter out of a
 * workflow response, and BuildParameters turns name/value pairs into ExecuteParameter objects
 * whose Values are string arrays. Record uids in several shapes (a single uid, a uid sequence, a
 * JSON object carrying a uid, or a list of such objects) all become their numeric record ids as
 * invariant text. Any other value falls back to its ToString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Json;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Web.Json.Serialization;

namespace update.Crm.Lib
{
    public static class WorkflowTools
    {
        /// <summary>
        /// Gets the record uid that was returned from executing a workflow.
        /// </summary>
        /// <param name="response">The response returned from executing a workflow.</param>
        /// <param name="recordParameterName">The name of the parameter that contains the uid. If null, the last parameter will be used.</param>
        /// <returns>An <see cref="ExecuteParameter"/> that contains the record uid.</returns>
        public static ExecuteParameter GetRecordParameter([NotNull] ExecuteWorkflowResponse response, [CanBeNull] string recordParameterName = null)
        {
            if (response == null)
                throw new ArgumentNullException("response");
            var parameters = response.Parameters;
            // A null or empty parameter list gives null. With a name, the first parameter whose
            // Name matches exactly is returned, or null if none does.
            if (parameters == null || parameters.Count <= 0)
                return null;
            if (!String.IsNullOrEmpty(recordParameterName))
                return parameters.FirstOrDefault(p => p.Name == recordParameterName);
            return parameters[response.Parameters.Count - 1];
        }

        /// <summary>
        /// Lazy: a null input yields nothing. Each value is tried against the uid shapes in a fixed
        /// order, and the first shape that produces values wins, before falling back to ToString.
        /// </summary>
        public static IEnumerable<ExecuteParameter> BuildParameters(this IEnumerable<KeyValuePair<string, object>> parameters)
        {
            if (parameters == null)
                yield break;

            // A uid becomes the Int64 form of its record id in invariant culture; a record id of
            // 42 yields "42".
            Func<RecordUid, string> getUidValue = uid => uid.RecordId.ToInt64().ToString(CultureInfo.InvariantCulture);
            Func<IEnumerable<RecordUid>, string[]> getUidsValue =
                uids =>
                {
                    var recordUids = uids.ToList();
                    // All or nothing: one invalid record id makes the whole list null. The
                    // parameter then tries the next shape and ends at ToString.
                    if (recordUids.All(uid => uid.RecordId != RecordId.Invalid))
                        return recordUids.Select(getUidValue).ToArray();
                    return null;
                };

            foreach (var parameter in parameters)
            {
                // Special handling uids -- should never be serialized into a single value.
                if (parameter.Key == "uids")
                    continue;

                string[] values = null;
                if (parameter.Value is RecordUid)
                    values = new[] { getUidValue.Invoke((RecordUid)parameter.Value) };
                var uids = parameter.Value as IEnumerable<RecordUid>;
                if (values == null && uids != null)
                    values = getUidsValue.Invoke(uids);
                var jsonObject = parameter.Value as JsonObject;
                RecordUid recordUid;
                if (values == null && jsonObject != null && jsonObject.TryGetUid(out recordUid))
                    values = new[] { getUidValue.Invoke(recordUid) };
                // A string value does not match IEnumerable<object>, because char is a value type,
                // so strings reach the ToString fallback. In an object list, any item that is not
                // a JsonObject with a uid maps to RecordUid.Invalid, which rejects the whole list.
                var jsonObjectList = parameter.Value as IEnumerable<object>;
                if (values == null && jsonObjectList != null)
                {
                    uids = jsonObjectList.Select(item => 
                        {
                            RecordUid uid;
                            var itemAsJsonObject = item as JsonObject;
                            if (itemAsJsonObject != null && itemAsJsonObject.TryGetUid(out uid))
                                return uid;
                            return RecordUid.Invalid;
                        });
                    values = getUidsValue.Invoke(uids);
                }
                if (values == null)
                    values = new[] { parameter.Value.ToString() };

                yield return new ExecuteParameter { Name = parameter.Key, Values = values };
            }
        }

    }
}
