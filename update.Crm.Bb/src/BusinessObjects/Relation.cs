/*
 * Extends the shared Relation business object for info area PB with two extra string fields, State
 * and PState, stored at field indices 51 and 63. Every constructor forwards to the inherited
 * Relation, first resolving the PB service when it is given nothing or only a service locator.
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
   [Crm4.BusinessObject("PB", Vertical = Lib2.VerticalType.edp)]
   public class Relation : update.Crm.BusinessObjects.Relation {
      public Relation() : base(Crm2.BusinessObjectTools.GetInfoAreaService("PB")) { }

      /// <summary>
      /// Resolves PB through the given locator and then chains to the infoArea constructor, leaving
      /// defaultsName null.
      /// </summary>
      public Relation(Lib2.Services.IServiceLocator services) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "PB")) { }

      public Relation(Lib2.Services.IServiceLocator services, Crm3.RecordId recordId) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "PB"), recordId) { }

      public Relation(Crm5.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

      public Relation(Crm5.IInfoAreaService infoArea, Crm3.RecordId recordId) : base(infoArea, recordId) { }

      public Relation(Crm4.IBusinessObject bo) : base(bo) { }

      public override Crm4.IBusinessObject CreateInstance() {
         // Returning this derived type instead of the inherited Relation keeps State and PState
         // reachable on instances built through CreateInstance.
         return new Relation(this.InfoArea);
      }

      /// <summary>
      /// County(A)        <para/>
      /// </summary>
      public string State {
         get { return (string)this.Get(51); }
         set { this.Set(51, value); }
      }

      /// <summary>
      /// County(P)        <para/>
      /// </summary>
      public string PState {
         get { return (string)this.Get(63); }
         set { this.Set(63, value); }
      }

   }


}
