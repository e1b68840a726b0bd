/*
 * Wraps records of info area AY in a plain business object with two string fields, Name at index 0
 * and Date at index 1. It derives directly from BusinessObjectBase rather than from a shared
 * class.
 */
using System.Diagnostics.CodeAnalysis;

using CodeGenerator = System.CodeDom.Compiler.GeneratedCodeAttribute;

using Lib   = update.Lib;

using Lib2         = update.Lib.Contracts;

using Crm          = update.Crm;
using Crm2         = update.Crm.BusinessObjects;
using Crm3         = update.Crm.Contracts;
using Crm4         = update.Crm.Contracts.BusinessObjects;
using Crm5         = update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Bb.BusinessObjects {
   [CodeGenerator("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
   [Crm4.BusinessObject("AY", Vertical = Lib2.VerticalType.edp)]
   public class SalesFunnel : Crm2.BusinessObjectBase {
      public SalesFunnel() : base(Crm2.BusinessObjectTools.GetInfoAreaService("AY")) { }

      /// <summary>
      /// Resolves AY through the given locator, then chains to the infoArea constructor with a null
      /// defaults name.
      /// </summary>
      public SalesFunnel(Lib2.Services.IServiceLocator services) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "AY")) { }

      public SalesFunnel(Lib2.Services.IServiceLocator services, Crm3.RecordId recordId) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "AY"), recordId) { }

      public SalesFunnel(Crm5.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

      public SalesFunnel(Crm5.IInfoAreaService infoArea, Crm3.RecordId recordId) : base(infoArea, recordId) { }

      public SalesFunnel(Crm4.IBusinessObject bo) : base(bo) { }

      public override Crm4.IBusinessObject CreateInstance() {
         return new SalesFunnel(this.InfoArea);
      }

      public string Name {
         get { return (string)this.Get(0); }
         set { this.Set(0, value); }
      }

      public string Date {
         // Date is typed as string, so no conversion happens here, and callers write and read the
         // text form exactly as stored.
         get { return (string)this.Get(1); }
         set { this.Set(1, value); }
      }

   }


}
