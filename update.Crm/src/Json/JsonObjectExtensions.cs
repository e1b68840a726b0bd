using update.Crm.Contracts;
using update.Lib.Web.Json.Serialization;

namespace update.Crm.Json
{
	public static class JsonObjectExtensions
	{
		/// <summary>
		/// Accepts a <see cref="JsonObject"/> like <code>{"infoAreaId":"ACTUAL","recordId":"123"}</code>.
		/// Check <see cref="RecordUid.IsValid"/> if the return value isn't known to be valid, we can't throw when validation fails because
		/// we want our custom JSON serializer/deserializer to behave similarly to the built-in one.
		/// </summary>
		/// <returns>Whether both the info area id and the record id were present.</returns>
		public static bool TryGetUid(this JsonObject jsonObject, out RecordUid uid)
		{
			object infoAreaObj;
			object recordIdObj;
			// Both values must be strings; any other JSON type makes the cast throw.
			if (jsonObject.TryGetValue("infoAreaId", out infoAreaObj) && jsonObject.TryGetValue("recordId", out recordIdObj))
			{
				// Returns true when both keys are present even if parsing gives an invalid uid, so
				// callers should check IsValid.
				uid = RecordUid.Parse((string)infoAreaObj, (string)recordIdObj);
				return true;
			}
			uid = RecordUid.Invalid;
			return false;
		}
	}
}
