using update.Crm.Contracts;
using update.Configuration.Contracts;

namespace update.Crm.Configuration.Extensions
{
	/// <summary>
	/// Extensions for <see cref="FieldInfo" />.
	/// </summary>
	public static class FieldInfoExtensions
	{
		/// <summary>
		/// Converts the <see cref="FieldInfo" /> to a <see cref="FieldUid" />.
		/// </summary>
		/// <param name="fieldInfo">The <see cref="FieldInfo" /> to convert.</param>
		/// <returns>A <see cref="FieldUid" />.</returns>
		public static FieldUid ToFieldUid(this FieldInfo fieldInfo)
		{
			// A null FieldInfo maps to FieldUid.Invalid instead of throwing.
			if (fieldInfo != null)
			{
				return FieldUid.From(fieldInfo.InfoAreaId, fieldInfo.FieldId);
			}
			return FieldUid.Invalid;
		}
	}
}
