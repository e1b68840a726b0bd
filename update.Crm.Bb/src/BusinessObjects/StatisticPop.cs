using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;


namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// Class for object of business object type 'StatisticPop'
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("TM", Vertical = VerticalType.Assembly)]
	public class StatisticPop : update.Crm.BusinessObjects.StatisticPop
	{
		/// <summary>
		/// standard constructor
		/// </summary>
		public StatisticPop()
			: base(BusinessObjectTools.GetInfoAreaService("TM"), defaultsName: null)
		{
		}

		/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		public StatisticPop(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "TM"), defaultsName: null)
		{
		}
		
		/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StatisticPop(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "TM"), recordId)
		{
		}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="defaultsName">name of defaults that should be loaded into new object after instantiating</param>
		public StatisticPop(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StatisticPop(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{}

		/// <summary>
		/// Standard constructor in BusinessObjects pattern
		/// Only used internally by the backend
		/// </summary>
		/// <param name="bo">parent object in business objects</param>
		public StatisticPop(IBusinessObject bo)
			: base(bo)
		{}

		/// <summary>
		/// required as a base implementation
		/// </summary>
		/// <returns></returns>
		public override IBusinessObject CreateInstance()
		{
			return new StatisticPop(this.InfoArea, (string)null);
		}
		/// <summary>
		///<para>Department</para>
		/// </summary>
		public string Department
		{
			get { return this.Get(2) as string; }
			set { Set(2, value); }
		}
		/// <summary>
		///<para>Product group</para>
		/// </summary>
		public string ProductGroup
		{
			get { return this.Get(3) as string; }
			set { Set(3, value); }
		}
		/// <summary>
		///<para>product that the assembly process relates to</para>
		/// </summary>
		public string Product
		{
			get { return this.Get(4) as string; }
			set { Set(4, value); }
		}
		/// <summary>
		///<para>product in operation</para>
		/// </summary>
		public string Article
		{
			get { return this.Get(5) as string; }
			set { Set(5, value); }
		}

		/// <summary>
		///<para>Observation period</para>
		/// </summary>
		public string ObservationPeriod
		{
			get { return this.Get(8) as string; }
			set { Set(8, value); }
		}
		/// <summary>
		///<para>Sales organisation</para>
		/// </summary>
		public string SalesOrg
		{
			get { return this.Get(179) as string; }
			set { Set(179, value); }
		}
		/// <summary>
		///<para>Sales channel</para>
		/// </summary>
		public string SalesChannel
		{
			get { return this.Get(180) as string; }
			set { Set(180, value); }
		}
		/// <summary>
		///<para>Branch</para>
		/// </summary>
		public string Branch
		{
			get { return this.Get(181) as string; }
			set { Set(181, value); }
		}
		/// <summary>
		///<para>Match-up status</para>
		/// </summary>
		public string MatchupStatus
		{
			get { return this.Get(182) as string; }
			set { Set(182, value); }
		}

        public DateTime MatchupDate
        {
            get { return this.GetDate(183); }
            set { this.Set(183, value); }
        }
        
		public TimeSpan MatchupTime
        {
            get { return this.GetTime(184); }
            set { this.Set(184, value); }
        }

		/// <summary>
		///<para>Match-up mode</para>
		/// </summary>
		public string MatchupMode
		{
			get { return this.Get(185) as string; }
			set { Set(185, value); }
		}
	}
}
