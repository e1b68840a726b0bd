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
	/// Merkmalswert
	/// </summary>
	[CodeDomAttributes("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[Contracts.BusinessObjects.BusinessObject("Z6")]
	public class VariableValue : update.Crm.BusinessObjects.BusinessObjectBase
	{
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableValue"/> class.
		/// </summary>
		public VariableValue() : 
				base(BusinessObjectTools.GetInfoAreaService("Z6"))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableValue"/> class.
		/// </summary>
		/// <param name="services">Geschäftsobjektservice (Ja, klassischer Service-Locator, der aber vom Entwickler nicht verwendet werden muss).</param>
		public VariableValue(update.Lib.Contracts.Services.IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "Z6"), ((string)(null)))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableValue"/> class.
		/// </summary>
		/// <param name="services">Geschäftsobjektservice (Ja, klassischer Service-Locator, der aber vom Entwickler nicht verwendet werden muss).</param>
		/// <param name="recordId">The record id of the already saved <see cref="VariableValue"/> record. When no id is provided (Guid.Empty), then default values will be set instead.</param>
		public VariableValue(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "Z6"), recordId)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableValue"/> class.
		/// </summary>
		/// <param name="infoArea">The info area service that can handle this entity.</param>
		/// <param name="defaultsName">The 'Defaults' string from the BO definition file.</param>
		public VariableValue(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableValue"/> class.
		/// </summary>
		/// <param name="infoArea">The info area service that can handle this entity.</param>
		/// <param name="recordId">The record id of the already saved <see cref="VariableValue"/> record. When no id is provided (Guid.Empty), then default values will be set instead.</param>
		public VariableValue(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableValue"/> class.
		/// 
		/// This constructor provides late binding support for projections.
		/// </summary>
		/// <param name="bo">BOLé.</param>
		public VariableValue(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
				base(bo)
		{
		}
		
		/// <summary>
		/// Creates an new instance of the given Business Object.
		/// </summary>
		/// <returns>A new instance object.</returns>
		public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			// Passes a null defaults name, so the new instance comes from the same info area
			// service but without a named 'Defaults' set from the BO definition file.
			return new VariableValue(this.InfoArea, ((string)(null)));
		}
		
		/// <summary>
		/// Statistiknummer der Merkmalsgruppe
		/// </summary>
		public short StatNo
		{
			get
			{
				// Each property maps to a fixed field number in info area Z6. Renumbering a getter
				// or setter on only one side would read and write different fields.
				return this.GetInt16(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
		
		/// <summary>
		/// SeqNo des Merkmals
		/// </summary>
		public int SeqNo
		{
			get
			{
				// The second argument is the value returned when the field holds no number, so an
				// unset SeqNo reads as 0.
				return this.GetInt32(1, 0);
			}
			set
			{
				this.Set(1, value);
			}
		}
		
		/// <summary>
		/// Statistiknummer des Merkmals
		/// </summary>
		public short VariableStatNo
		{
			get
			{
				return this.GetInt16(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
		
		/// <summary>
		/// SeqNo des Merkmals
		/// </summary>
		public int VariableSeqNo
		{
			get
			{
				// VariableStatNo and VariableSeqNo (fields 2 and 3) are a second number pair,
				// separate from StatNo and SeqNo in fields 0 and 1.
				return this.GetInt32(3, 0);
			}
			set
			{
				this.Set(3, value);
			}
		}
		
		/// <summary>
		/// Wert als Standard (ja/nein)
		/// </summary>
		public bool Default
		{
			get
			{
				// Field 4 holds the flag marking this value as the default.
				return this.GetBoolean(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		
		/// <summary>
		/// Mandantnummer
		/// </summary>
		public int TenantNo
		{
			get
			{
				// Numbers from 4003 upward are shared by all three classes here, for tenant, audit
				// and deletion fields. The per-area field numbers run from 0.
				return this.GetInt32(4003, 0);
			}
			set
			{
				this.Set(4003, value);
			}
		}
		
		/// <summary>
		/// Statistiknummer
		/// </summary>
		public short F_StatNo
		{
			get
			{
				// The F_ fields 6 to 12 hold numeric keys. Their names are stored in fields 26 to
				// 31 (F_TenantName through F_Language), and the two sets are written
				// independently.
				return this.GetInt16(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		
		/// <summary>
		/// Gruppenummer des Verantwortlichen
		/// </summary>
		public int F_RepGrpID
		{
			get
			{
				return this.GetInt32(7, 0);
			}
			set
			{
				this.Set(7, value);
			}
		}
		
		/// <summary>
		/// ID des Bearbeiters
		/// </summary>
		public int F_RepID
		{
			get
			{
				return this.GetInt32(8, 0);
			}
			set
			{
				this.Set(8, value);
			}
		}
		
		/// <summary>
		/// Statistiknummer der Beteiligten-Rolle
		/// </summary>
		public short F_RoleStatNo
		{
			get
			{
				return this.GetInt16(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		
		/// <summary>
		/// SeqNo der Beteiligten-Rolle
		/// </summary>
		public int F_RoleSeqNo
		{
			get
			{
				return this.GetInt32(10, 0);
			}
			set
			{
				this.Set(10, value);
			}
		}
		
		/// <summary>
		/// Kurzbezeichnung Staat
		/// </summary>
		public string F_Country
		{
			get
			{
				return this.Get(11);
			}
			set
			{
				this.Set(11, value);
			}
		}
		
		/// <summary>
		/// Sprachnummer
		/// </summary>
		public short F_LangNo
		{
			get
			{
				return this.GetInt16(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
		
		/// <summary>
		/// Text (Varchar 100)
		/// </summary>
		public string V_Text
		{
			get
			{
				// The V_ fields hold the value itself. Which of text, integer, date, time, float
				// or bool is used depends on the characteristic, and unused slots keep their
				// defaults.
				return this.Get(13);
			}
			set
			{
				this.Set(13, value);
			}
		}
		
		/// <summary>
		/// Ganzzahl
		/// </summary>
		public long V_Int
		{
			get
			{
				return this.GetInt32(14, 0);
			}
			set
			{
				this.Set(14, ((double)(value)));
			}
		}
		
		/// <summary>
		/// Merkmal
		/// </summary>
		public int V_PCode
		{
			get
			{
				// V_PCode (field 15) and V_PPCode (field 16) are codes. Their display texts are
				// V_Catalog (field 32) and V_ParentCatalog (field 33).
				return this.GetInt32(15, 0);
			}
			set
			{
				this.Set(15, value);
			}
		}
		
		/// <summary>
		/// Merkmalsgruppe
		/// </summary>
		public int V_PPCode
		{
			get
			{
				return this.GetInt32(16, 0);
			}
			set
			{
				this.Set(16, value);
			}
		}
		
		/// <summary>
		/// ID des Bearbeiters
		/// </summary>
		public int V_RepID
		{
			get
			{
				return this.GetInt32(17, 0);
			}
			set
			{
				this.Set(17, value);
			}
		}
		
		/// <summary>
		/// Datum
		/// </summary>
		public System.DateTime V_Date
		{
			get
			{
				return this.GetDate(18);
			}
			set
			{
				this.Set(18, value);
			}
		}
		
		/// <summary>
		/// Uhrzeit
		/// </summary>
		public System.TimeSpan V_Time
		{
			get
			{
				return this.GetTime(19);
			}
			set
			{
				this.Set(19, value);
			}
		}
		
		/// <summary>
		/// Gleitkommazahl
		/// </summary>
		public double V_Float
		{
			get
			{
				return this.GetDouble(20);
			}
			set
			{
				this.Set(20, value);
			}
		}
		
		/// <summary>
		/// Wert
		/// </summary>
		public bool V_Bool
		{
			get
			{
				return this.GetBoolean(21);
			}
			set
			{
				this.Set(21, value);
			}
		}
		
		/// <summary>
		/// ISO-Währung
		/// </summary>
		public string Currency
		{
			get
			{
				// Currency uses a shared field number like the audit fields, not a per-area one.
				return this.Get(4005);
			}
			set
			{
				this.Set(4005, value);
			}
		}
		
		/// <summary>
		/// Art interner Adresse
		/// </summary>
		public string LinkType
		{
			get
			{
				// LinkType, LinkStatNo and LinkSeqNo (fields 4006 to 4008) together identify the
				// linked record. Link (field 35) holds its text.
				return this.Get(4006);
			}
			set
			{
				this.Set(4006, value);
			}
		}
		
		/// <summary>
		/// Statistiknummer
		/// </summary>
		public short LinkStatNo
		{
			get
			{
				return this.GetInt16(4007);
			}
			set
			{
				this.Set(4007, value);
			}
		}
		
		/// <summary>
		/// ID Objekt (intern)
		/// </summary>
		public int LinkSeqNo
		{
			get
			{
				return this.GetInt32(4008, 0);
			}
			set
			{
				this.Set(4008, value);
			}
		}
		
		/// <summary>
		/// Mandantenamen
		/// </summary>
		public string F_TenantName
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
		/// Zuständiger Ort
		/// </summary>
		public string F_Station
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
		/// Name der Verantwortlichengruppe
		/// </summary>
		public string F_RepGrp
		{
			get
			{
				return this.Get(28);
			}
			set
			{
				this.Set(28, value);
			}
		}
		
		/// <summary>
		/// Verantwortlicher
		/// </summary>
		public string F_Rep
		{
			get
			{
				return this.Get(29);
			}
			set
			{
				this.Set(29, value);
			}
		}
		
		/// <summary>
		/// Beteiligten-Rolle
		/// </summary>
		public string F_Role
		{
			get
			{
				return this.Get(30);
			}
			set
			{
				this.Set(30, value);
			}
		}
		
		/// <summary>
		/// Sprache
		/// </summary>
		public string F_Language
		{
			get
			{
				return this.Get(31);
			}
			set
			{
				this.Set(31, value);
			}
		}
		
		/// <summary>
		/// Merkmal
		/// </summary>
		public string V_Catalog
		{
			get
			{
				return this.Get(32);
			}
			set
			{
				this.Set(32, value);
			}
		}
		
		/// <summary>
		/// Merkmalsgruppe
		/// </summary>
		public string V_ParentCatalog
		{
			get
			{
				return this.Get(33);
			}
			set
			{
				this.Set(33, value);
			}
		}
		
		/// <summary>
		/// Name des Bearbeiters
		/// </summary>
		public string V_Rep
		{
			get
			{
				return this.Get(34);
			}
			set
			{
				this.Set(34, value);
			}
		}
		
		/// <summary>
		/// Verknüpfung
		/// </summary>
		public string Link
		{
			get
			{
				return this.Get(35);
			}
			set
			{
				this.Set(35, value);
			}
		}
		
		/// <summary>
		/// Erfasst am
		/// </summary>
		public System.DateTime New
		{
			get
			{
				// The creation and change dates are stored apart from their times (NewTime 4015,
				// UpdTime 4016). A full timestamp needs both fields of a pair.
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
				// DelCd marks the record as deleted into the recycle bin, not removed. Reads still
				// return the record.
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
		/// Merkmal
		/// </summary>
		public string CatalogNo
		{
			get
			{
				// CatalogNo, ParentCatalogNo and FixedCatalogNo are strings in fields 41 to 43,
				// kept apart from the integer codes in fields 15 and 16.
				return this.Get(41);
			}
			set
			{
				this.Set(41, value);
			}
		}
		
		/// <summary>
		/// Merkmalsgruppe
		/// </summary>
		public string ParentCatalogNo
		{
			get
			{
				return this.Get(42);
			}
			set
			{
				this.Set(42, value);
			}
		}
		
		/// <summary>
		/// Merkmal
		/// </summary>
		public string FixedCatalogNo
		{
			get
			{
				return this.Get(43);
			}
			set
			{
				this.Set(43, value);
			}
		}
		
		/// <summary>
		/// Tabellenbezeichner
		/// </summary>
		public string TableId
		{
			get
			{
				// Fields 44 to 46 name the table and the selection condition used to link the
				// value to it.
				return this.Get(44);
			}
			set
			{
				this.Set(44, value);
			}
		}
		
		/// <summary>
		/// Tabellenname (intern)
		/// </summary>
		public string TableName
		{
			get
			{
				return this.Get(45);
			}
			set
			{
				this.Set(45, value);
			}
		}
		
		/// <summary>
		/// Selektionsbedingung zur Verknüpfung mit der Tabelle
		/// </summary>
		public string TableCondition
		{
			get
			{
				return this.Get(46);
			}
			set
			{
				this.Set(46, value);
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
