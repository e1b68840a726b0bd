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
	/// Provides access to the fields/columns and references of a QueryResult business object.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("Q1")]
    public class QueryResult : BusinessObjectBase
	{
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		public QueryResult() : base(BusinessObjectTools.GetInfoAreaService("Q1"))
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="services">The service locator of this business object.</param>
		public QueryResult(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "Q1"), (string)null)
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="services">The service locator of this business object.</param>
		/// <param name="recordId">The Record Id of this business object.</param>
		public QueryResult(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "Q1"), recordId)
		{
		}
              
		/// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="infoArea">The Infoarea providing services for this record.</param>
		/// <param name="defaultsName">Name of the defaults to be instantiated (can be null).</param>
		public QueryResult(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}
              
		/// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="infoArea">The Infoarea providing services for this record.</param>
		/// <param name="recordId">The RecordId of the record or null for an insert-record.</param>
		public QueryResult(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}
        
        /// <summary>
		/// Constructs a new business object.
		/// Method only valid within update.Crm.Base and projects using extended code of update.Crm.Base.
		/// </summary>
		/// <param name="bo">The business object to delegate to.</param>
		public QueryResult(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creats a new instance of a business object using current parameters.
		/// </summary>
		/// <returns>A new business object delegating the ones returned by this method.</returns>
		public override IBusinessObject CreateInstance()
		{
			return new QueryResult(this.InfoArea, (string)null);
		}

		/// <summary>
		/// The query result number.
		/// </summary>
		public short StatNo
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
		/// A (internal) sequential number.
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
		/// The name/label of the query result.
		/// </summary>
		public string Queryname
		{
			get 
			{
				return Get(2);
			}
			set 
			{
				Set(2, value);
			}
		}

		/// <summary>
		/// ID of the application user who had created the query result. Equals to zero in the case of a task based query result without any sub category filter.
		/// </summary>
		public int UserID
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
		/// The rep number of the rep who had created the query result, zero in case of a user ID based query result.
		/// </summary>
		public int RepID
		{
			get 
			{
				return this.GetInt32(4, 0);
			}
			set 
			{
				this.Set(4, value);
			}
		}

		/// <summary>
		/// Private query/query result flag:<br/>
		/// 1: All users have access to this query.<br/>
		/// 0: Only the planned user has access to this query.
		/// </summary>
		public bool Private
		{
			get 
			{
				return this.GetBoolean(5);
			}
			set 
			{
				this.Set(5, value);
			}
		}

		/// <summary>
		/// The type desciminator:<br/>
		/// USR: User based query result.<br/>
		/// OTH: Query result with all users (besides the other criteria).<br/>
		/// REP: A query result for another rep.<br/>
		/// Z: A task/waiting list query result.
		/// </summary>
		[BusinessObjectField("Type")]
		public string Type_
		{
			get 
			{
				return Get(6);
			}
			set 
			{
				Set(6, value);
			}
		}

		/// <summary>
		/// The tenant number.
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
		/// The (display) filter text, free text.
		/// </summary>
		public string Text
		{
			get 
			{
				return Get(8);
			}
			set 
			{
				Set(8, value);
			}
		}

		/// <summary>
		/// The category of the query result (used if the query result had been defined using a category).
		/// </summary>
		public string Querycategory
		{
			get 
			{
				return Get(9);
			}
			set 
			{
				Set(9, value);
			}
		}

		/// <summary>
		/// The subfilter if the (parent) query is a task based query result (user definable have to start with a Z).
		/// </summary>
		[BusinessObjectField("Querysub-filter")]
		public string Querysubfilter
		{
			get 
			{
				return Get(10);
			}
			set 
			{
				Set(10, value);
			}
		}

		/// <summary>
		/// Runtime value: Number of records in the query result.
		/// </summary>
		public int Result
		{
			get 
			{
				return this.GetInt32(11, 0);
			}
			set 
			{
				this.Set(11, value);
			}
		}

		/// <summary>
		/// Free field, key string (length 30).
		/// </summary>
		public string FreeK1
		{
			get 
			{
				return Get(12);
			}
			set 
			{
				Set(12, value);
			}
		}

		/// <summary>
		/// Free field, key string (length 30).
		/// </summary>
		public string FreeK2
		{
			get 
			{
				return Get(13);
			}
			set 
			{
				Set(13, value);
			}
		}

		/// <summary>
		/// Free field, key string (length 30).
		/// </summary>
		public string FreeK3
		{
			get 
			{
				return Get(14);
			}
			set 
			{
				Set(14, value);
			}
		}

		/// <summary>
		/// Free field, string (length 100).
		/// </summary>
		public string FreeC1
		{
			get 
			{
				return Get(15);
			}
			set 
			{
				Set(15, value);
			}
		}

		/// <summary>
		/// Free field, string (length 100).
		/// </summary>
		public string FreeC2
		{
			get 
			{
				return Get(16);
			}
			set 
			{
				Set(16, value);
			}
		}

		/// <summary>
		/// Free field, string (length 100).
		/// </summary>
		public string FreeC3
		{
			get 
			{
				return Get(17);
			}
			set 
			{
				Set(17, value);
			}
		}

		/// <summary>
		/// Free field, datetime.
		/// </summary>
		public DateTime FreeD1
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
		/// Free field, datetime.
		/// </summary>
		public DateTime FreeD2
		{
			get 
			{
				return this.GetDate(19);
			}
			set 
			{
				this.Set(19, value);
			}
		}

		/// <summary>
		/// Free field, datetime.
		/// </summary>
		public DateTime FreeD3
		{
			get 
			{
				return this.GetDate(20);
			}
			set 
			{
				this.Set(20, value);
			}
		}

		/// <summary>
		/// Free field, Boolean.
		/// </summary>
		public bool FreeL1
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
		/// Free field, Boolean.
		/// </summary>
		public bool FreeL2
		{
			get 
			{
				return this.GetBoolean(22);
			}
			set 
			{
				this.Set(22, value);
			}
		}

		/// <summary>
		/// Free field, Boolean.
		/// </summary>
		public bool FreeL3
		{
			get 
			{
				return this.GetBoolean(23);
			}
			set 
			{
				this.Set(23, value);
			}
		}

		/// <summary>
		/// Responsible,created by user.
		/// </summary>
		public string User
		{
			get 
			{
				return Get(24);
			}
			set 
			{
				Set(24, value);
			}
		}

		/// <summary>
		/// Responsible,created by rep.
		/// </summary>
		public string Rep
		{
			get 
			{
				return Get(25);
			}
			set 
			{
				Set(25, value);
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

		/// <summary>
		/// The catalog codes of the message type (MD field 3) of the messages that announce query results: the
		/// server's to-do jobs write Completion (6).
		/// </summary>
		public enum MessageType
		{
			ExecuteByServer = 6,
		}

		/// <summary>
		/// The catalog codes of the to-do type (TD field 4) of the to-dos that query results hang on: the server runs
		/// to-dos of type RequestedJob (5).
		/// </summary>
		public enum Type
		{
			Standard = 5,
		}


	}
}
