/*
 * Data contract returned by GetMaintenanceInfo. It carries the same version fields as
 * GetVersionResponse plus the maintenance user's name and language, which are filled only when
 * such a user is configured.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.WebServices.Application
{
	[DataContract(Namespace = "http://schema.vendor.example/crm/services")]
	[ServiceKnownType(typeof(LanguageUid))]
	public class MaintenanceInfo
	{
		/// <summary>
		/// Both language fields start as LanguageUid.Invalid rather than the type's default value,
		/// so an instance built in code keeps that marker until a real language is set.
		/// </summary>
		public MaintenanceInfo()
		{
			MaintenanceLanguage = LanguageUid.Invalid;
			DefaultLanguage = LanguageUid.Invalid;
		}

		[DataMember]
		public string Version { get; set; }

		[DataMember]
		public VerticalType Vertical { get; set; }

		[DataMember]
		public int StationNumber { get; set; }

		[DataMember]
		public LanguageUid DefaultLanguage { get; set; }

		[DataMember]
		public ApplicationType ApplicationType { get; set; }

		[DataMember]
		public DatabaseType CrmDatabaseType { get; set; }

		[DataMember]
		public DatabaseType ConfigurationDatabaseType { get; set; }

		[DataMember]
		public string MaintenanceUser { get; set; }

		[DataMember]
		public LanguageUid MaintenanceLanguage { get; set; }
	}
}
