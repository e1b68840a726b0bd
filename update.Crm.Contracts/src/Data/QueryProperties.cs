using System;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Represents a set of query properties.
	/// </summary>
	public sealed class QueryProperties : ICloneable
	{
		/// <summary>
		/// Gets or sets the URI of the current query.
		/// </summary>
		/// <remarks>
		/// If the current query is a saved query, this value represents the name of
		/// the query within its portfolio.
		/// </remarks>
		public Uri Uri { get; set; }
		/// <summary>
		/// Gets or sets the name of the current query.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Gets or sets a value specifying whether the query is private (applies only to saved queries.)
		/// </summary>
		public bool Private { get; set; }
		/// <summary>
		/// Gets or sets a value specifying whether the query appears in the accelerator (applies only to saved queries.)
		/// </summary>
		public bool QuickQuery { get; set; }
		/// <summary>
		/// Gets or sets a value specifying whether the query is used by mail merge (applies only to saved queries.)
		/// </summary>
		public bool UsedByMailMerge { get; set; }
		/// <summary>
		/// Gets or sets the user who created the query.
		/// </summary>
		public string User { get; set; }
		/// <summary>
		/// Gets or sets the creation time of the query.
		/// </summary>
		public DateTime CreationTime { get; set; }
		/// <summary>
		/// Gets or sets the last write time of the query.
		/// </summary>
		public DateTime LastWriteTime { get; set; }
		/// <summary>
		/// Gets or sets the label of the query.
		/// </summary>
		public string Label { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this instance is read-only.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is read-only; <c>false</c> otherwise.
		/// </value>
		public bool IsReadOnly { get; set; }
		/// <summary>
		/// Gets or sets the description of the query.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets a value indicating with whom the query is shared.
		/// </summary>
		/// <value>The shared with.</value>
		public string SharedWith { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the current query is shared with all.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [shared to all]; otherwise, <c>false</c>.
		/// </value>
		public bool SharedToAll { get; set; }

		/// <summary>
		/// Copied in Clone along with the other flags. Any new property must also be added to
		/// Clone.
		/// </summary>
		public bool IsPrivateQuerySharedViaQ5 { get; set; }

		#region ICloneable Members
		/// <summary>
		/// Uri is copied by building a new Uri from its string form. Every other property is a
		/// string, bool or DateTime, so copying its value is enough.
		/// </summary>
		public object Clone()
		{
			return new QueryProperties
			{
				Uri = (Uri == null) ? null : new Uri(Uri.OriginalString, UriKind.RelativeOrAbsolute),
				Name = Name,
				Private = Private,
				QuickQuery = QuickQuery,
				UsedByMailMerge = UsedByMailMerge,
				User = User,
				CreationTime = CreationTime,
				LastWriteTime = LastWriteTime,
				Label = Label,
				IsReadOnly = IsReadOnly,
				Description = Description,
				SharedWith = SharedWith,
				SharedToAll = SharedToAll,
				IsPrivateQuerySharedViaQ5 = IsPrivateQuerySharedViaQ5
			};

		}
		#endregion
	}
}
