using System;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts.Services;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
	#region ManualCode

	#endregion

	/// <summary>
	/// Configurationsmodulinformationen.
	/// 
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("MC")]
	public class Config : BusinessObjectBase
	{
		/// <summary>
		/// Erzeugt ein Configurationsmodulinformationen-Geschäftsobjekt mit zur Verfügung stehenden
		/// Infobereichsdienst.
		/// </summary>
		public Config()
			: base(BusinessObjectTools.GetInfoAreaService("MC"))
		{
			#region ManualCode

			#endregion
		}

		/// <summary>
		/// Erzeugt ein Configurationsmodulinformationen-Geschäftsobjekt mit Infobereichs- und Standardinformationen
		/// bereitgestellt von einen Serviceprovider.
		/// </summary>
		/// <param name="services">Serviceprovider mit allen wichtigen Serviceinformationen wie:
		/// LoggingService, CacheService, DataAccessService, InfoAreaService,
		/// ComponentService, LocalizationService und DefaultService.</param>
		public Config(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "MC"))
		{
			#region ManualCode

			#endregion
		}

		/// <summary>
		/// Erzeugt ein Configurationsmodulinformationen-Geschäftsobjekt mit Infobereichs- und Standardinformationen
		/// bereitgestellt von einen Serviceprovider und einem RecordId.
		/// </summary>
		/// <param name="services">Serviceprovider mit allen wichtigen Serviceinformationen wie:
		/// LoggingService, CacheService, DataAccessService, InfoAreaService,
		/// ComponentService, LocalizationService und DefaultService.</param>
        /// <param name="recordId"><see cref="update.Crm.Contracts.RecordId">Record-Id</see> welches dieses
        /// Geschäftsobjekt identifiziert.</param>
		public Config(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "MC"), recordId)
		{
			#region ManualCode

			#endregion
		}

        /// <summary>
        /// Erzeugt ein Configurationsmodulinformationen-Geschäftsobjekt anhand eines Infobereichsdienstes und
        /// optional einem bereits vorhandene Standardwertobjekt.
        /// </summary>
        /// <param name="infoArea">Infobereichsdienst welchen von noch zur Verfügung stehenden Speichers, der Attribute, der Standardwerte,
        /// Zugriffswege und Informationen dieses Business-Objektes frei gibt. Diese Parameter ist nie NULL.</param>
        /// <param name="defaultsName">Optional: Standardwertname für die initiale Werte der <see cref="update.Crm.BusinessObjects.BusinessObjectBase">Geschäftsobjektfelder</see>.</param>
        public Config(IInfoAreaService infoArea, String defaultsName = null)
        : base(infoArea, defaultsName)
		{
			#region ManualCode

			#endregion
		}

		/// <summary>
		/// Erzeugt ein Configurationsmodulinformationen-Geschäftsobjekt anhand eines Infobereichsdienstes und
		/// einem bereits vorhandene RecordId.
		/// </summary>
		/// <param name="infoArea">Infobereichsdienst welchen von noch zur Verfügung stehenden Speichers, der Attribute, der Standardwerte,
		/// Zugriffswege und Informationen dieses Business-Objektes frei gibt. Diese Parameter ist nie NULL.</param>
        /// <param name="recordId"><see cref="update.Crm.Contracts.RecordId">Record-Id</see> welches dieses
        /// Geschäftsobjekt identifiziert.</param>
		public Config(IInfoAreaService infoArea, RecordId recordId)
		: base(infoArea, recordId)
		{
			#region ManualCode

			#endregion
		}

		/// <summary>
		/// Erzeugt ein Configurationsmodulinformationen-Geschäftsobjekt anhand eines bereits vorhandenn
		/// Geschäftsobjektes.
		/// 
		/// </summary>
		/// <param name="bo">Zu replizierendes Geschäftsobjekt.</param>
		public Config(IBusinessObject bo)
		: base(bo)
		{
			#region ManualCode

			#endregion
		}

        public override IBusinessObject CreateInstance()
		{
            // The new instance receives only this object's InfoArea. No field values and no record
            // id are passed, so it starts as a blank Config for the same info area and not as a
            // copy.
            return new Config(InfoArea);
        }

		/// <summary>
		/// Technische Nummer des Statistikprofils.
		/// </summary>
        public short StatNo
        {
            // Each property reads and writes a fixed field number in the "MC" info area. The
            // getter's type must match the stored field type, here GetInt16 for a short. Changing
            // a number or a getter moves the property onto another column.
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

		/// <summary>
		/// Technische Nummer der Verhaltensregel.
		/// </summary>
        public int SeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

		/// <summary>
		/// Technische Nummer des Arbeitsplatzes.
		/// </summary>
        public short StationNo
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

		/// <summary>
		/// Technische Nummer des Benutzers oder der Gruppe.
		/// </summary>
        public int GroupID
        {
            // GroupID (3) and UserID (4) are separate fields even though the summary for GroupID
            // names both a user and a group. Setting one leaves the other unchanged.
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        }

		/// <summary>
		/// Technische Nummer des Benutzers.
		/// </summary>
        public int UserID
        {
            get { return this.GetInt32(4); }
            set { this.Set(4, value); }
        }

		/// <summary>
		/// Technische Nummer des Konfigurationsbereiches.
		/// </summary>
        public int Section
        {
            get { return this.GetInt32(5); }
            set { this.Set(5, value); }
        }

		/// <summary>
		/// Technische Option.
		/// </summary>
        public int Option
        {
            get { return this.GetInt32(6); }
            set { this.Set(6, value); }
        }

		/// <summary>
		/// Auswahllisteneintrag für das Bedienerobjekt "Option".
		/// </summary>
		public String DynamicOption
		{
            // DynamicOption is the text field next to Option (6), the integer option number. The
            // two are read and written independently, so neither one updates the other.
            get { return this.Get(7); }
            set { this.Set(7, value); }
		}

		/// <summary>
		/// Grosser Typ.
		/// </summary>
		[global::update.Crm.BusinessObjects.BusinessObjectField("Type")]
        public string Type_
        {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }

		/// <summary>
		/// 
		/// Ja/Nein.
		/// </summary>
        public bool YesNo
        {
            get { return this.GetBoolean(9); }
            set { this.Set(9, value); }
        }

		/// <summary>
		/// Numerischer Eintrag.
		/// </summary>
        public Double Numeric
        {
            get { return this.GetDouble(10); }
            set { this.Set(10, value); }
        }

		/// <summary>
		/// 
		/// Text.
		/// </summary>
        public string Text
        {
            get { return this.Get(11); }
            set { this.Set(11, value); }
        }

		/// <summary>
		/// Freier Text.
		/// </summary>
        public string Comment
        {
            get { return this.Get(12); }
            set { this.Set(12, value); }
        }

		/// <summary>
		/// Standardwert.
		/// </summary>
        public string DefaultValue
        {
            get { return this.Get(13); }
            set { this.Set(13, value); }
        }

		/// <summary>
		/// Erklärung.
		/// </summary>
        public string Explanation
        {
            get { return this.Get(14); }
            set { this.Set(14, value); }
        }

		/// <summary>
		/// 
		/// Arbeitsplatz.
		/// </summary>
        public string Station
        {
            get { return this.Get(15); }
            set { this.Set(15, value); }
        }

		/// <summary>
		/// ** Unbenannt **.
		/// </summary>
        public string Group
        {
            get { return this.Get(16); }
            set { this.Set(16, value); }
        }

		/// <summary>
		/// 
		/// ** Unbenannt **.
		/// </summary>
		public string User
		{
            get { return this.Get(17); }
            set { this.Set(17, value); }
		}

		/// <summary>
		/// Datum und Uhrzeit der Neuanlage.
		/// 
		/// </summary>
        public System.DateTime New
        {
            // Numbers from 4010 upward address the record's shared creation, change and delete
            // markers rather than the entry's own fields 0 to 17. New and NewTime are stored
            // separately, as a date (4010) and a time (4015), as are Upd (4011) and UpdTime
            // (4016).
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

		/// <summary>
		/// Zeitstempel für die Aufzeichnung der letzten Datensatzänderung.
		/// </summary>
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

		/// <summary>
		/// "X", wenn der Datensatz gelöscht wurde.
		/// </summary>
        public bool DelCd
        {
            // The summary speaks of an "X" marker, but the property exposes it as a bool through
            // GetBoolean and Set(bool). The same applies to CmCd at 4014.
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

		/// <summary>
		/// Technische Nummer des letzten Änderers.
		/// 
		/// </summary>
        public Int16 Astnr
        {
            // Astnr sits at 4012, between Upd (4011) and DelCd (4013), although it is declared
            // after DelCd. Declaration order carries no meaning here; only the number passed to
            // Get and Set selects the field.
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

		/// <summary>
		/// "X", wenn der Datensatz änderbar ist.
		/// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

		/// <summary>
		/// Inaktiv.
		/// </summary>
        public bool Inactive
        {
            // Inactive uses the ordinary field number 23, not one of the 4010-range numbers used
            // by the creation, change and delete markers. It must not be renumbered into that
            // range together with them.
            get { return this.GetBoolean(23); }
            set { this.Set(23, value); }
        }

		/// <summary>
		/// Uhrzeit für die Erstellung des Datensatzes.
		/// 
		/// </summary>
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

		/// <summary>
		/// Uhrzeit für die Durchführung letzten Änderung.
		/// 
		/// </summary>
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
	}
}
