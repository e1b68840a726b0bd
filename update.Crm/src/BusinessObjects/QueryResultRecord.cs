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
	/// Provides access to the fields/columns and references of a QueryResultRecord business object.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("Q4")]
    public class QueryResultRecord : BusinessObjectBase
	{
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		public QueryResultRecord() : base(BusinessObjectTools.GetInfoAreaService("Q4"))
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="services">The service locator of this business object.</param>
		public QueryResultRecord(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "Q4"), (string)null)
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="services">The service locator of this business object.</param>
		/// <param name="recordId">The Record Id of this business object.</param>
		public QueryResultRecord(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "Q4"), recordId)
		{
		}
              
		/// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="infoArea">The Infoarea providing services for this record.</param>
		/// <param name="defaultsName">Name of the defaults to be instantiated (can be null).</param>
		public QueryResultRecord(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}
              
		/// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="infoArea">The Infoarea providing services for this record.</param>
		/// <param name="recordId">The RecordId of the record or null for an insert-record.</param>
		public QueryResultRecord(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="bo">The business object to delegate to.</param>
		public QueryResultRecord(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creats a new instance of a business object using current parameters.
		/// </summary>
		/// <returns>A new business object delegating the ones returned by this method.</returns>
		public override IBusinessObject CreateInstance()
		{
			return new QueryResultRecord(this.InfoArea, (string)null);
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
		/// The data row of the query result.
		/// </summary>
		public int QueryResultRowSeqNo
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
		/// The the related RecordData &lt; ColumnGrp / QueryResultColumn &lt; ColumnGrp. Look at QueryResultRecordData for more details.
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
		/// The recordid that matches the current filter - if exsiting.
		/// </summary>
		[BusinessObjectField("RecordID")]
		public long RecordID_
		{
			get 
			{
				return this.GetInt64(4, 0);
			}
			set 
			{
				this.Set(4, (double)value);
			}
		}

	}
}
