namespace update.Crm.Contracts {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Lib.Contracts;
	using Lib.Contracts.Cryptography;
	using Core.Contracts;

	using update.Crm.Contracts.Catalogs;

	/// <summary>
	/// Holds all parameters shared between the client and server in crm applications
	/// </summary>
	/// <remarks>This class is a copy of the elements in the Crm.ApplicationSettings except
	/// that some elements of web specific nature has been removed.
	/// </remarks>
	public sealed class CrmBaseApplicationSettings {
		/// <summary>
		/// Gets or sets the type of the application. Used to identify what client has connected.
		/// </summary>
		/// <value>The type of the application.</value>
		public ApplicationType? ApplicationType { get; set; }

		/// <summary>
		/// Gets or sets the station number.
		/// </summary>
		/// <value>The station number.</value>
		public int? StationNumber { get; set; }

		/// <summary>
		/// Gets or sets the session timeout.
		/// </summary>
		/// <value>The session timeout.</value>
		public TimeSpan? SessionTimeout { get; set; }

		/// <summary>
		/// Gets or sets the default type of the catalog sort.
		/// </summary>
		/// <value>The type of the default catalog sort.</value>
		public CatalogSortType? DefaultCatalogSortType { get; set; }

		/// <summary>
		/// Gets or sets the default language.
		/// </summary>
		/// <value>The default language.</value>
		public LanguageUid? DefaultLanguage { get; set; }

		/// <summary>
		/// Shows the tenant name in the catalog search window when true.
		/// </summary>
		public bool? ShowTenantInCatalogText { get; set; }

		/// <summary>
		/// All parameters for authentication ticket encryption
		/// </summary>
		public ICryptographySettings AuthenticationTicketSettings { get; set; }

		/// <summary>
		/// A vertical description; for example Mac-CRM sales, BR Sales
		/// </summary>
		public VerticalType? Vertical { get; set; }

		/// <summary>
		/// The location on the server where local settings are stored
		/// </summary>
		public string SystemPath { get; set; }

		/// <summary>
		/// The location on the server where the CRM core is located
		/// </summary>
		public string CoreSystemPath { get; set; }

		/// <summary>
		/// The maximum number of the number of concurrent uploads that the server will accept.
		/// </summary>
		/// <remarks>
		/// <para>
		/// When this number has been reached existing upload must finish before the server starts accepting new data.
		/// </para>
		/// </remarks>
		public int? MaxCommunicationProcesses { get; set; }

		/// <summary>
		/// A list of users and passwords for communication between the Crm system and other processes
		/// </summary>
		/// <remarks>
		/// The dictionary is used like this: key = user (CRM logon) and pair = password 
		/// </remarks>
		public IDictionary<string, ICredentials> Users { get; set; }

		/// <summary>
		/// Gets or sets which mime types are legal to upload in the file handlers (GetFile / UploadFile).
		/// </summary>
		/// <value>The upload file mime types.</value>
		public string[] UploadFileMimeTypes { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString() {
			// Only settings that have a value are listed, so the text shows nothing for unset
			// entries. The capacity is just a starting size; the list grows past it.
			var items = new List<string>(5);
			if (ApplicationType.HasValue)
				items.Add("ApplicationType: " + ApplicationType.Value);
			if (StationNumber.HasValue)
				items.Add("StationNumber: " + StationNumber.Value);
			if (Vertical.HasValue)
				items.Add("Vertical: " + Vertical);
			if (DefaultLanguage.HasValue)
				items.Add("DefaultLanguage: " + DefaultLanguage.Value);
			if (SystemPath != null)
				items.Add("SystemPath: " + SystemPath);
			if (CoreSystemPath != null)
				items.Add("CoreSystemPath: " + CoreSystemPath);
			if (SessionTimeout != null)
				items.Add("SessionTimeout: " + SessionTimeout.Value);
			if (DefaultCatalogSortType != null)
				items.Add("DefaultCatalogSortType: " + DefaultCatalogSortType.Value);
			if (ShowTenantInCatalogText != null)
				items.Add("ShowTenantInCatalogText: " + ShowTenantInCatalogText.Value);
			if (AuthenticationTicketSettings != null)
				items.Add("AuthenticationTicketSettings: " + AuthenticationTicketSettings);
			if (MaxCommunicationProcesses != null)
				items.Add("MaxCommunicationProcesses: " + MaxCommunicationProcesses.Value);
			if (Users != null) {
				// Each user is written as "key=value", using the credentials object's own ToString
				// for the value.
				items.Add("Users: [" + string.Join(",", (from p in Users select p.Key + "=" + p.Value).ToArray()) + "]");
			}
			if (UploadFileMimeTypes != null) {
				// Mime types are joined with commas inside brackets. An empty array prints as
				// "[]".
				items.Add("UploadFileMimeTypes: [" + string.Join(",", (from p in UploadFileMimeTypes select p).ToArray()) + "]");
			}
			// Joins the listed entries with ", ". When nothing is set the result is an empty
			// string.
			return string.Join(", ", items);
		}
	}
}
