/*
 * Adds typed properties to the inherited ContactPerson object for the info area with code "CP".
 * Two string fields are read with Get and three boolean fields with GetBoolean, and each is
 * written back through Set at the same field number. Constructors obtain the "CP" info area
 * service directly or via a service locator and pass it on with a defaults name or a record id.
 * CreateInstance returns a new object of this subclass on the same info area.
 */
#pragma warning disable CS1591

using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("CP", Vertical = global::update.Lib.Contracts.VerticalType.Bb)]
	public class ContactPerson : global::update.Crm.BusinessObjects.ContactPerson
	{
		public ContactPerson() : 
				base(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("CP"), null)
		{
		}

		public ContactPerson(global::update.Lib.Contracts.Services.IServiceLocator services) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "CP"), null)
		{
		}

		public ContactPerson(global::update.Lib.Contracts.Services.IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "CP"), recordId)
		{
		}

		public ContactPerson(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}

		public ContactPerson(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, global::update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		public ContactPerson(global::update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
				base(bo)
		{
		}

		/// <summary>
		/// Only InfoArea is passed, so the new object begins without this one's field values or
		/// record id.
		/// </summary>
		public override global::update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new global::update.Crm.Bb.BusinessObjects.ContactPerson(this.InfoArea, null);
		}
		
		public string TelExt
		{
			get
			{
				return this.Get(57);
			}
			set
			{
				this.Set(57, value);
			}
		}
		
		public string FaxExtension
		{
			get
			{
				return this.Get(58);
			}
			set
			{
				this.Set(58, value);
			}
		}
		
		/// <summary>
		/// FreeL6 to FreeL8 use the consecutive fields 79 to 81. Numbering starts at 6 here, and no
		/// other FreeL properties are declared in this class.
		/// </summary>
		public bool FreeL6
		{
			get
			{
				return this.GetBoolean(79);
			}
			set
			{
				this.Set(79, value);
			}
		}
		
		public bool FreeL7
		{
			get
			{
				return this.GetBoolean(80);
			}
			set
			{
				this.Set(80, value);
			}
		}
		
		public bool FreeL8
		{
			get
			{
				return this.GetBoolean(81);
			}
			set
			{
				this.Set(81, value);
			}
		}
	}
}
#pragma warning restore CS1591
