using System;

using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
	/// <summary>
	/// Provides access to the fields/columns and references of a QueryResultColumn business object.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("Q2")]
    public class QueryResultColumn : BusinessObjectBase
	{
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		public QueryResultColumn() : base(BusinessObjectTools.GetInfoAreaService("Q2"))
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="services">The service locator of this business object.</param>
		public QueryResultColumn(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "Q2"), (string)null)
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="services">The service locator of this business object.</param>
		/// <param name="recordId">The Record Id of this business object.</param>
		public QueryResultColumn(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "Q2"), recordId)
		{
		}
              
		/// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="infoArea">The Infoarea providing services for this record.</param>
		/// <param name="defaultsName">Name of the defaults to be instantiated (can be null).</param>
		public QueryResultColumn(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}
              
		/// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="infoArea">The Infoarea providing services for this record.</param>
		/// <param name="recordId">The RecordId of the record or null for an insert-record.</param>
		public QueryResultColumn(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="bo">The business object to delegate to.</param>
		public QueryResultColumn(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creats a new instance of a business object using current parameters.
		/// </summary>
		/// <returns>A new business object delegating the ones returned by this method.</returns>
		public override IBusinessObject CreateInstance()
		{
			return new QueryResultColumn(this.InfoArea, (string)null);
		}

		/// <summary>
		/// The query result number.
		/// </summary>
		public short QueryResultStatNo
		{
			get 
			{
				return this.GetInt16(0);
			}
			set 
			{
				this.Set(0, value);
			}
		}

		/// <summary>
		/// The query result sequential number.
		/// </summary>
		public int QueryResultSeqNo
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
		/// A sequential number.
		/// </summary>
		public int SeqNo
		{
			get 
			{
				return this.GetInt32(2, 0);
			}
			set 
			{
				this.Set(2, value);
			}
		}

		/// <summary>
		/// The column group (data for a record).
		/// </summary>
		public int ColumnGrp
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
		/// The file code of an attribute, e.g.: AIA/AD, L/W, K/NA, CHOICE, TEXT.
		/// </summary>
		public string FileCode
		{
			get 
			{
				return Get(4);
			}
			set 
			{
				Set(4, value);
			}
		}

		/// <summary>
		/// The field number of an attribute, zero if none (e.g.: AIA.CODE or LAST-FIRST-ONLY).
		/// </summary>
		public short FieldNumber
		{
			get 
			{
				return this.GetInt16(5);
			}
			set 
			{
				this.Set(5, value);
			}
		}

		/// <summary>
		/// Date of insert/creation.
		/// </summary>
		public DateTime New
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
		/// Update/modification date.
		/// </summary>
		public DateTime Upd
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
		/// 1: Mark entity as deleted, but don't delete them physically from database. To be able to surpress records already deleted/marked as deleted automatically from search this info attribute needs to exist in your database. Can be changed in info.xml (add a "delete-marker" entry if missing and it will work).<br/>
		/// E.g.: To surpress all deleted records in a browser infoarea add the following to info.xml: &lt;category name="ia"&gt;&lt;filter location="first-referenced"&gt;DelCd=0&lt;/filter&gt;&lt;/category&gt;. If you want to combine this with a query you need to surround the query in round brackets. Then don't forget to add "(enclose-in-brackets)" to your query and to leave the filter flag for the query on (which is true by default). Otherwise your filter in info.xml won't work.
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
		/// Unlock record for☺x users after they next login to the application.<br/>
		/// zero: always unlock record<br/>
		/// onther value: number of users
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
		/// Mark entity as commercially deleted.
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
		/// Time of insert/creation.
		/// </summary>
		public TimeSpan NewTime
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
		/// Update/modification time.
		/// </summary>
		public TimeSpan UpdTime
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
