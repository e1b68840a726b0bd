/*
 * Extends the shared Requirements business object for info area BF with two string fields: ProdGrp
 * at field index 0 and Department at index 29. The constructors only pick or resolve the info area
 * service and forward everything else to the inherited class.
 */
using System.Diagnostics.CodeAnalysis;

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
   [Crm4.BusinessObject("BF", Vertical = Lib2.VerticalType.edp)]
   public class Requirements : update.Crm.BusinessObjects.Requirements {
      public Requirements() : base(Crm2.BusinessObjectTools.GetInfoAreaService("BF")) { }

      public Requirements(Lib2.Services.IServiceLocator services) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "BF")) { }

      public Requirements(Lib2.Services.IServiceLocator services, Crm3.RecordId recordId) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "BF"), recordId) { }

      public Requirements(Crm5.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

      public Requirements(Crm5.IInfoAreaService infoArea, Crm3.RecordId recordId) : base(infoArea, recordId) { }

      public Requirements(Crm4.IBusinessObject bo) : base(bo) { }

      public override Crm4.IBusinessObject CreateInstance() {
         // Overriding here makes instances created from an existing one keep this derived type,
         // bound to the same InfoArea.
         return new Requirements(this.InfoArea);
      }

      /// <summary>
      /// Product Group UCI <para/>
      /// </summary>
      public string ProdGrp {
         // A null field comes back as null, while a stored value of another type makes the cast
         // throw InvalidCastException.
         get { return (string)this.Get(0); }
         set { this.Set(0, value); }
      }

      /// <summary>
      /// Dept.Abbr. M3    <para/>
      /// </summary>
      public string Department {
         // Index 29 sits far from the index 0 used by ProdGrp, because property order says nothing
         // about field positions, so check indices when editing.
         get { return (string)this.Get(29); }
         set { this.Set(29, value); }
      }

   }


}
