namespace update.Crm.BusinessObjects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using update.Crm.Extensions;
	using Contracts = update.Crm.Contracts;
	using CodeDomAttributes = System.CodeDom.Compiler.GeneratedCodeAttribute;
	using DataAnnotations = System.ComponentModel.DataAnnotations;
	using CrmExtensions = update.Crm.Extensions;
	using updateExtensions = update.Crm.Contracts.Extensions;
	
	/// <summary>
	/// Besuchsvorschlag
	/// </summary>
	[CodeDomAttributes("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[Contracts.BusinessObjects.BusinessObject("SV")]
	public class VisitSuggestion : update.Crm.BusinessObjects.BusinessObjectBase
	{
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestion"/> class.
		/// </summary>
		public VisitSuggestion() : 
				base(BusinessObjectTools.GetInfoAreaService("SV"))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestion"/> class.
		/// </summary>
		/// <param name="services">Geschäftsobjektservice (Ja, klassischer Service-Locator, der aber vom Entwickler nicht verwendet werden muss).</param>
		public VisitSuggestion(update.Lib.Contracts.Services.IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "SV"), ((string)(null)))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestion"/> class.
		/// </summary>
		/// <param name="services">Geschäftsobjektservice (Ja, klassischer Service-Locator, der aber vom Entwickler nicht verwendet werden muss).</param>
		/// <param name="recordId">The record id of the already saved <see cref="VisitSuggestion"/> record. When no id is provided (Guid.Empty), then default values will be set instead.</param>
		public VisitSuggestion(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "SV"), recordId)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestion"/> class.
		/// </summary>
		/// <param name="infoArea">The info area service that can handle this entity.</param>
		/// <param name="defaultsName">The 'Defaults' string from the BO definition file.</param>
		public VisitSuggestion(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestion"/> class.
		/// </summary>
		/// <param name="infoArea">The info area service that can handle this entity.</param>
		/// <param name="recordId">The record id of the already saved <see cref="VisitSuggestion"/> record. When no id is provided (Guid.Empty), then default values will be set instead.</param>
		public VisitSuggestion(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestion"/> class.
		/// 
		/// This constructor provides late binding support for projections.
		/// </summary>
		/// <param name="bo">BOLé.</param>
		public VisitSuggestion(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
				base(bo)
		{
		}
		
		/// <summary>
		/// Creates an new instance of the given Business Object.
		/// </summary>
		/// <returns>A new instance object.</returns>
		public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			// Same pattern as the other business objects: same info area, no named defaults.
			return new VisitSuggestion(this.InfoArea, ((string)(null)));
		}
		
		/// <summary>
		/// Statistiknummer der Planungskomponente
		/// </summary>
		public short StatNo
		{
			get
			{
				// Fields are numbered for info area SV. StatNo (field 0) and SeqNo (field 1) form
				// the key that annotations refer to.
				return this.GetInt16(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
		
		/// <summary>
		/// ID des Besuchsvorschlags
		/// </summary>
		public int SeqNo
		{
			get
			{
				return this.GetInt32(1, 0);
			}
			set
			{
				this.Set(1, value);
			}
		}
		
		/// <summary>
		/// Statistiknummer der Firmengruppe
		/// </summary>
		public short CoGrp
		{
			get
			{
				// CoGrp/CoNo (fields 2 and 3) and PeGrp/PeNo (fields 4 and 5) are key pairs. Their
				// names are stored separately in Company (field 23) and Person (field 24).
				return this.GetInt16(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
		
		/// <summary>
		/// Nummer der Firma
		/// </summary>
		public int CoNo
		{
			get
			{
				return this.GetInt32(3, 0);
			}
			set
			{
				this.Set(3, value);
			}
		}
		
		/// <summary>
		/// Statistiknummer der Personengruppe
		/// </summary>
		public short PeGrp
		{
			get
			{
				return this.GetInt16(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		
		/// <summary>
		/// Nummer der Person
		/// </summary>
		public int PeNo
		{
			get
			{
				return this.GetInt32(5, 0);
			}
			set
			{
				this.Set(5, value);
			}
		}
		
		/// <summary>
		/// Ist Teil der Route (Ja/Nein)
		/// </summary>
		public bool IsPartOfRoute
		{
			get
			{
				return this.GetBoolean(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		
		/// <summary>
		/// Entfernung in Kilometern
		/// </summary>
		public double Distance
		{
			get
			{
				// Distance is in kilometres. JourneyTime has no fixed unit of its own.
				return this.GetDouble(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
		
		/// <summary>
		/// Reisezeit auf dem Weg von der Startposition  bis zum Besuch in der entsprechenden Zeiteinheit
		/// </summary>
		public int JourneyTime
		{
			get
			{
				// This value only has meaning together with JourneyTimeUnit (field 9). For
				// example, 90 with unit minute is an hour and a half.
				return this.GetInt32(8, 0);
			}
			set
			{
				this.Set(8, value);
			}
		}
		
		/// <summary>
		/// Die Zeiteinheit, in der die Reisezeit angegeben wird: Sekunde, Minute oder Stunde
		/// </summary>
		public string JourneyTimeUnit
		{
			get
			{
				// The unit is held as a string for second, minute or hour. Code that compares
				// journey times has to convert them to one unit first.
				return this.Get(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		
		/// <summary>
		/// Sie wird zusammen mit der geographischen Länge verwendet, um das Zielort des Besuchs zu definieren
		/// </summary>
		public double Latitude
		{
			get
			{
				// Latitude and longitude together give the visit destination. Neither is
				// meaningful alone.
				return this.GetDouble(10);
			}
			set
			{
				this.Set(10, value);
			}
		}
		
		/// <summary>
		/// Sie wird zusammen mit der geographischen Breite verwendet, um das Zielort des Besuchs zu definieren
		/// </summary>
		public double Longitude
		{
			get
			{
				return this.GetDouble(11);
			}
			set
			{
				this.Set(11, value);
			}
		}
		
		/// <summary>
		/// Die Startposition des Vorschlags  ist der Heimatort des Außendienstmitarbeiters
		/// </summary>
		public bool IsOrigin
		{
			get
			{
				// IsOrigin marks the suggestion whose position is the field representative's home
				// location, that is, the start of the route.
				return this.GetBoolean(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
		
		/// <summary>
		/// Die Identifikationsnummer  des Außendienstmitarbeiters
		/// </summary>
		public int RepID
		{
			get
			{
				return this.GetInt32(13, 0);
			}
			set
			{
				this.Set(13, value);
			}
		}
		
		/// <summary>
		/// Die Identifikationsnummer der Außendienstmitarbeitergruppe
		/// </summary>
		public int RepGrpID
		{
			get
			{
				return this.GetInt32(14, 0);
			}
			set
			{
				this.Set(14, value);
			}
		}
		
		/// <summary>
		/// Startdatum des Vorschlags
		/// </summary>
		public System.DateTime StartDate
		{
			get
			{
				// Start and end are each split into a date field and a time field (15/16 and
				// 17/18). Comparing only the dates ignores the time of day.
				return this.GetDate(15);
			}
			set
			{
				this.Set(15, value);
			}
		}
		
		/// <summary>
		/// Startzeitpunkt des Vorschlags
		/// </summary>
		public System.TimeSpan StartTime
		{
			get
			{
				return this.GetTime(16);
			}
			set
			{
				this.Set(16, value);
			}
		}
		
		/// <summary>
		/// Enddatum des Vorschlags
		/// </summary>
		public System.DateTime EndDate
		{
			get
			{
				return this.GetDate(17);
			}
			set
			{
				this.Set(17, value);
			}
		}
		
		/// <summary>
		/// Endzeitpunkt des Vorschlags
		/// </summary>
		public System.TimeSpan EndTime
		{
			get
			{
				return this.GetTime(18);
			}
			set
			{
				this.Set(18, value);
			}
		}
		
		/// <summary>
		/// Betreff
		/// </summary>
		public string Subject
		{
			get
			{
				return this.Get(19);
			}
			set
			{
				this.Set(19, value);
			}
		}
		
		/// <summary>
		/// Statistiknummer der Personenverknüpfung
		/// </summary>
		public short ContactStatNo
		{
			get
			{
				// ContactStatNo and ContactSeqNo (fields 20 and 21) identify the linked contact.
				// Contact (field 25) holds its text.
				return this.GetInt16(20);
			}
			set
			{
				this.Set(20, value);
			}
		}
		
		/// <summary>
		/// ID der Personenverknüpfung
		/// </summary>
		public int ContactSeqNo
		{
			get
			{
				return this.GetInt32(21, 0);
			}
			set
			{
				this.Set(21, value);
			}
		}
		
		/// <summary>
		/// Mandantnummer
		/// </summary>
		public int TenantNo
		{
			get
			{
				return this.GetInt32(4003, 0);
			}
			set
			{
				this.Set(4003, value);
			}
		}
		
		/// <summary>
		/// Name der Firma
		/// </summary>
		public string Company
		{
			get
			{
				return this.Get(23);
			}
			set
			{
				this.Set(23, value);
			}
		}
		
		/// <summary>
		/// Name der Person
		/// </summary>
		public string Person
		{
			get
			{
				return this.Get(24);
			}
			set
			{
				this.Set(24, value);
			}
		}
		
		/// <summary>
		/// Interne Adresse
		/// </summary>
		public string Contact
		{
			get
			{
				return this.Get(25);
			}
			set
			{
				this.Set(25, value);
			}
		}
		
		/// <summary>
		/// Name des Außendienstmitarbeiters
		/// </summary>
		public string Rep
		{
			get
			{
				return this.Get(26);
			}
			set
			{
				this.Set(26, value);
			}
		}
		
		/// <summary>
		/// Name der Außendienstmitarbeitergruppe
		/// </summary>
		public string RepGrp
		{
			get
			{
				return this.Get(27);
			}
			set
			{
				this.Set(27, value);
			}
		}
		
		/// <summary>
		/// Erfasst am
		/// </summary>
		public System.DateTime New
		{
			get
			{
				return this.GetDate(4010);
			}
			set
			{
				this.Set(4010, value);
			}
		}
		
		/// <summary>
		/// Verändert am
		/// </summary>
		public System.DateTime Upd
		{
			get
			{
				return this.GetDate(4011);
			}
			set
			{
				this.Set(4011, value);
			}
		}
		
		/// <summary>
		/// Gelöscht ("Papierkorb")
		/// </summary>
		public bool DelCd
		{
			get
			{
				return this.GetBoolean(4013);
			}
			set
			{
				this.Set(4013, value);
			}
		}
		
		/// <summary>
		/// Aktionstypennummer
		/// </summary>
		public short Astnr
		{
			get
			{
				return this.GetInt16(4012);
			}
			set
			{
				this.Set(4012, value);
			}
		}
		
		/// <summary>
		/// Vormerkung gelöscht ("Complaisance")
		/// </summary>
		public bool CmCd
		{
			get
			{
				return this.GetBoolean(4014);
			}
			set
			{
				this.Set(4014, value);
			}
		}
		
		/// <summary>
		/// Die Identifikationsnummer wird vom CRM-System vergeben
		/// </summary>
		public bool Generated
		{
			get
			{
				// Generated (field 33) flags that the ID was assigned by the CRM system.
				return this.GetBoolean(33);
			}
			set
			{
				this.Set(33, value);
			}
		}
		
		/// <summary>
		/// Erfasst um
		/// </summary>
		public System.TimeSpan NewTime
		{
			get
			{
				return this.GetTime(4015);
			}
			set
			{
				this.Set(4015, value);
			}
		}
		
		/// <summary>
		/// Verändert um
		/// </summary>
		public System.TimeSpan UpdTime
		{
			get
			{
				return this.GetTime(4016);
			}
			set
			{
				this.Set(4016, value);
			}
		}
	}
}
