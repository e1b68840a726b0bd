/*
 * Extends the shared RevenueStatistics business object for info area ST with typed access to
 * product and period fields at indices 2 to 8. It also covers a block of sales organisation and
 * matchup fields at indices 180 to 186. Each property passes its fixed index to the inherited Get,
 * GetDate, GetTime or Set, so the index alone decides the stored column. Constructors resolve the
 * ST service when given nothing or a locator, and otherwise forward to the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using update.Crm.Extensions;

using CodeGenerator = System.CodeDom.Compiler.GeneratedCodeAttribute;

using Lib   = update.Lib;
using Lib2  = update.Lib.Contracts;

using Crm          = update.Crm;
using Crm2         = update.Crm.BusinessObjects;
using Crm3         = update.Crm.Contracts;
using Crm4         = update.Crm.Contracts.BusinessObjects;
using Crm5         = update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Bb.BusinessObjects {
   [CodeGenerator("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
   [Crm4.BusinessObject("ST", Vertical = Lib2.VerticalType.edp)]
   public class RevenueStatistics : update.Crm.BusinessObjects.RevenueStatistics {
      /// <summary>
      /// Looks up the ST service without a locator, while the locator overloads below resolve it
      /// through the given services instead.
      /// </summary>
      public RevenueStatistics() : base(Crm2.BusinessObjectTools.GetInfoAreaService("ST")) { }

      public RevenueStatistics(Lib2.Services.IServiceLocator services) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "ST")) { }

      public RevenueStatistics(Lib2.Services.IServiceLocator services, Crm3.RecordId recordId) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "ST"), recordId) { }

      public RevenueStatistics(Crm5.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

      public RevenueStatistics(Crm5.IInfoAreaService infoArea, Crm3.RecordId recordId) : base(infoArea, recordId) { }

      public RevenueStatistics(Crm4.IBusinessObject bo) : base(bo) { }

      public override Crm4.IBusinessObject CreateInstance() {
         // Keeps the derived type and the current InfoArea for new instances, so the extra fields
         // stay available on them.
         return new RevenueStatistics(this.InfoArea);
      }

      /// <summary>
      /// Department<para/> 
      /// </summary>
      public string Department {
         get { return (string)this.Get(2); }
         set { this.Set(2, value); }
      }

      /// <summary>
      /// ProductGroup<para/> 
      /// </summary>
      public string ProductGroup {
         get { return (string)this.Get(3); }
         set { this.Set(3, value); }
      }

      /// <summary>
      /// Product<para/>    
      /// </summary>
      public string Product {
         get { return (string)this.Get(4); }
         set { this.Set(4, value); }
      }

      /// <summary>
      /// Article<para/>    
      /// </summary>
      public string Article {
         get { return (string)this.Get(5); }
         set { this.Set(5, value); }
      }

      /// <summary>
      /// Month<para/>      
      /// </summary>
      public string ObservationPeriod {
         // The summary says Month, yet the value is stored and returned as a plain string, so
         // callers format and parse the period themselves.
         get { return (string)this.Get(8); }
         set { this.Set(8, value); }
      }

      /// <summary>
      /// SalesOrg (Sage)
      /// </summary>
      public string SalesOrg {
         // Fields 180 to 182 hold strings, and the cast yields null for a null field and throws
         // InvalidCastException if another type is stored.
         get { return (string)this.Get(180); }
         set { this.Set(180, value); }
      }

      /// <summary>
      /// SalesChannel (Sage)
      /// </summary>
      public string SalesChannel {
         get { return (string)this.Get(181); }
         set { this.Set(181, value); }
      }

      /// <summary>
      /// Branch (Sage)
      /// </summary>
      public string Branch {
         get { return (string)this.Get(182); }
         set { this.Set(182, value); }
      }

      /// <summary>
      /// MatchupStatus<para/> 
      /// </summary>
      public string MatchupStatus {
         get { return (string)this.Get(183); }
         set { this.Set(183, value); }
      }

      /// <summary>
      /// MatchupDate<para/> 
      /// </summary>
      public DateTime MatchupDate {
         // The matchup moment is split across two fields: field 184 is read as a DateTime, and
         // field 185 is read by MatchupTime as a TimeSpan.
         get { return this.GetDate(184);}
         set { this.Set(184, value); }
      }

      /// <summary>
      /// MatchupTime<para/> 
      /// </summary>
      public TimeSpan MatchupTime {
         get { return this.GetTime(185);}
         set { this.Set(185, value); }
      }

      /// <summary>
      /// MatchupMode<para/> 
      /// </summary>
      public string MatchupMode {
         // Field 186 closes the matchup block that starts at 183, so a new field needs an index
         // not already used in this class.
         get { return (string)this.Get(186); }
         set { this.Set(186, value); }
      }

   }


}
