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
	/// Besuchsnotiz
	/// </summary>
	[CodeDomAttributes("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[Contracts.BusinessObjects.BusinessObject("SX")]
	public class VisitSuggestionAnnotation : update.Crm.BusinessObjects.BusinessObjectBase
	{
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestionAnnotation"/> class.
		/// </summary>
		public VisitSuggestionAnnotation() : 
				base(BusinessObjectTools.GetInfoAreaService("SX"))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestionAnnotation"/> class.
		/// </summary>
		/// <param name="services">Geschäftsobjektservice (Ja, klassischer Service-Locator, der aber vom Entwickler nicht verwendet werden muss).</param>
		public VisitSuggestionAnnotation(update.Lib.Contracts.Services.IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "SX"), ((string)(null)))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestionAnnotation"/> class.
		/// </summary>
		/// <param name="services">Geschäftsobjektservice (Ja, klassischer Service-Locator, der aber vom Entwickler nicht verwendet werden muss).</param>
		/// <param name="recordId">The record id of the already saved <see cref="VisitSuggestionAnnotation"/> record. When no id is provided (Guid.Empty), then default values will be set instead.</param>
		public VisitSuggestionAnnotation(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "SX"), recordId)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestionAnnotation"/> class.
		/// </summary>
		/// <param name="infoArea">The info area service that can handle this entity.</param>
		/// <param name="defaultsName">The 'Defaults' string from the BO definition file.</param>
		public VisitSuggestionAnnotation(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestionAnnotation"/> class.
		/// </summary>
		/// <param name="infoArea">The info area service that can handle this entity.</param>
		/// <param name="recordId">The record id of the already saved <see cref="VisitSuggestionAnnotation"/> record. When no id is provided (Guid.Empty), then default values will be set instead.</param>
		public VisitSuggestionAnnotation(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="VisitSuggestionAnnotation"/> class.
		/// 
		/// This constructor provides late binding support for projections.
		/// </summary>
		/// <param name="bo">BOLé.</param>
		public VisitSuggestionAnnotation(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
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
			return new VisitSuggestionAnnotation(this.InfoArea, ((string)(null)));
		}
		
		/// <summary>
		/// Statistiknummer des Besuchsvorschlags
		/// </summary>
		public short VisitSuggestionStatNo
		{
			get
			{
				// Fields 0 and 1 hold the StatNo and SeqNo of the parent VisitSuggestion, and
				// fields 2 and 3 are this note's own key. Keep the parent pair in step with an
				// existing suggestion.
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
		public int VisitSuggestionSeqNo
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
		/// Statistiknummer der Besuchsnotiz
		/// </summary>
		public short StatNo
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
		/// SeqNo der Besuchsnotiz
		/// </summary>
		public int SeqNo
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
		/// Art der Notiz
		/// </summary>
		[BusinessObjectField(@"Type")]
		public string Type_
		{
			// The property is named Type_, but the attribute maps it to the business object field
			// "Type".
			get
			{
				return this.Get(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		
		/// <summary>
		/// Qualität der Notiz
		/// </summary>
		public int Quality
		{
			get
			{
				// Quality reads as 0 when unset, so 0 cannot be told apart from a missing value.
				return this.GetInt32(5, 0);
			}
			set
			{
				this.Set(5, value);
			}
		}
		
		/// <summary>
		/// Text zur Notiz
		/// </summary>
		public string Text
		{
			get
			{
				return this.Get(6);
			}
			set
			{
				this.Set(6, value);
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
				// The shared field numbers 4010 to 4016 match those in VisitSuggestion and
				// VariableValue.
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
