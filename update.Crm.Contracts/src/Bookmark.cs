namespace update.Crm.Contracts {

	using System;
	using System.Collections.Generic;
	using System.Globalization;

	/// <summary>
	/// Plain data holder for the bookmark contract. Every property has a public setter so
	/// serializers and mapping code can fill it. The list properties stay null until they are
	/// assigned.
	/// </summary>
	[Serializable]
	public class Bookmark : IBookmark {

		#region IBookmark Members

		/// <summary>
		/// Gets the bookmark URI.
		/// </summary>
		/// <value>The URI.</value>
		public Uri Uri { get; set; }
		/// <summary>
		/// Gets the name of the bookmark.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		/// <summary>
		/// Gets the label of the bookmark. This is a translated version of the <see cref="Name"/> property.
		/// </summary>
		/// <value>The label.</value>
		public string Label { get; set; }
		/// <summary>
		/// Gets the last time the bookmark data was updated.
		/// </summary>
		/// <value>The last time the bookmark data was updated</value>
		public DateTime LastWriteTime { get; set; }
		/// <summary>
		/// Gets the bookmark creation time.
		/// </summary>
		/// <value>The bookmark creation time.</value>
		public DateTime CreationTime { get; set; }
		/// <summary>
		/// Gets the name of the bookmark owner.
		/// </summary>
		/// <value>The name of the bookmark owner.</value>
		public string OwnerUserName { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance is private.
		/// </summary>
		/// <value><c>true</c> if this instance is private; otherwise, <c>false</c>.</value>
		public bool IsPrivate { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
		public bool IsReadOnly { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance is quick query.
		/// </summary>
		/// <value><c>true</c> if this instance is quick query; otherwise, <c>false</c>.</value>
		public bool IsQuickQuery { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance should be used by mail merge.
		/// </summary>
		/// <value><c>true</c> if this instance is used in by the mail merge agent; otherwise, <c>false</c>.</value>
		public bool IsUsedByMailMerge { get; set; }
		/// <summary>
		/// Gets the format flag.
		/// </summary>
		/// <value>The format flag.</value>
		public int FormatFlag { get; set; }
		/// <summary>
		/// Gets the additional column headers.
		/// </summary>
		/// <value>The additional column headers.</value>
		public List<string> AdditionalColumnHeaders { get; set; }
		/// <summary>
		/// Gets the additional columns.
		/// </summary>
		/// <value>The additional columns.</value>
		public List<string> AdditionalColumns { get; set; }
		/// <summary>
		/// Gets the used field ids.
		/// </summary>
		/// <value>The used field ids.</value>
		public string UsedFieldIds { get; set; }
		/// <summary>
		/// Gets the used infoarea ids.
		/// </summary>
		/// <value>The used infoarea ids.</value>
		public string UsedInfoAreaIds { get; set; }
		/// <summary>
		/// Gets the string listing the users and user group names with who we are shared.
		/// </summary>
		/// <value>The shared with.</value>
		public string SharedWith { get; set; }
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance is shared to all.
		/// </summary>
		/// <value><c>true</c> if this instance is shared to all; otherwise, <c>false</c>.</value>
		public bool SharedToAll { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance is shared from an external storage.
		/// </summary>
		/// <value><c>true</c> if this instance is shared from an external storage; otherwise, <c>false</c>.</value>
		public bool SharedFromExternalStorage { get; set; }

		/// <summary>
		/// Gets or sets the enity id.
		/// </summary>
		/// <value>The enity id.</value>
		public long EnityId { get; set; }

		#endregion

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString() {
			// Formats with the current culture as "uri: 'name' owned by 'owner'". A null Uri, Name
			// or OwnerUserName shows as empty text, not an error.
			return string.Format(CultureInfo.CurrentCulture,
				"{0}: '{1}' owned by '{2}'",
				Uri, Name, OwnerUserName);
		}
	}
}
