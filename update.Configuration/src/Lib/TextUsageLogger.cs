/*
 * Writes a usage row to the database each time a text group or a single text is logged, but only
 * after Enable has been called. Until then, every Log call returns without doing anything. The
 * public overloads turn their input into an ApplicationTextUsage, and the private one stores it
 * using a connection of its own.
 */
#region Using Directives

using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts.Annotations;

using CDS = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;
using CAU = update.Lib.Contracts.Annotations.CanBeNullAttribute;

#endregion


namespace update.Configuration.Lib
{
	public static class TextUsageLogger
	{
		#region Fields

		/// <summary>
		/// Starts false. This code has no path that sets it back to false once Enable has been
		/// called.
		/// </summary>
		private static bool _enable;

		#endregion


		#region Methods

		public static void Enable()
		{
			_enable = true;
		}

		[CDS("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		internal static void Log([CAU] TextGroup textGroup)
		{
			if (!_enable) return;

			if (textGroup == null) return;

			// Index -1 marks a usage of the whole group rather than of one text in it.
			Log(new ApplicationTextUsage
			{
				ConfigId = textGroup.ConfigId,
				VerticalId = textGroup.VerticalId,
				TextGroupId = textGroup.Id,
				Index = -1,
				Date = System.DateTime.Now
			});
		}


		[CDS("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		internal static void Log([CAU] TextGroupText text, [CAU] TextGroup textGroup = null)
		{
			if (!_enable) return;

			if (text == null) return;

			Log(new ApplicationTextUsage
			{
				ConfigId = text.ConfigId,
				VerticalId = textGroup == null ? -1 : textGroup.VerticalId,
				TextGroupId = text.TextGroupId,
				Index = text.Index,
				Date = System.DateTime.Now
			});
		}

		private static void Log(ApplicationTextUsage textUsage)
		{
			// Each entry opens and disposes its own connection, separate from any connection the
			// caller holds.
			using (IDatabaseConnection connection = Database.OpenConnection())
			{
				ApplicationTextUsageDao ataDao = new ApplicationTextUsageDao { Connection = connection };
				ataDao.Create(textUsage);
			}
		}

		#endregion
	}
}
