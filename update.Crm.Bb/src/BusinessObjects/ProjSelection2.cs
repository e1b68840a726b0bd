/*
 * Exposes records of info area O2 as a typed object. Each property reads or writes one numbered
 * field through the inherited Get, GetInt32, GetBoolean and Set helpers, so the field index
 * decides which column is touched, not the property name. The resolving constructors look up the
 * O2 service either globally or through a service locator. The other constructors take a ready
 * service, a record id or an existing business object and hand it to the base class.
 */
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
   /// <summary>
   /// The BusinessObject attribute repeats the info area code that the resolving constructors pass
   /// to GetInfoAreaService, so keep the two in step when changing either.
   /// </summary>
   [CodeGenerator("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
   [Crm4.BusinessObject("O2", Vertical = Lib2.VerticalType.edp)]
   public class ProjSelection2 : Crm2.BusinessObjectBase {
      public ProjSelection2() : base(Crm2.BusinessObjectTools.GetInfoAreaService("O2")) { }

      /// <summary>
      /// Resolves the O2 service through the given locator and then chains to the infoArea
      /// constructor, so defaultsName keeps its null default.
      /// </summary>
      public ProjSelection2(Lib2.Services.IServiceLocator services) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "O2")) { }

      public ProjSelection2(Lib2.Services.IServiceLocator services, Crm3.RecordId recordId) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "O2"), recordId) { }

      public ProjSelection2(Crm5.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

      public ProjSelection2(Crm5.IInfoAreaService infoArea, Crm3.RecordId recordId) : base(infoArea, recordId) { }

      public ProjSelection2(Crm4.IBusinessObject bo) : base(bo) { }

      public override Crm4.IBusinessObject CreateInstance() {
         // Binds the new instance to this object's InfoArea without a record id or defaults name,
         // and returns it as this type rather than the base type.
         return new ProjSelection2(this.InfoArea);
      }

      /// <summary>
      /// Current Selection   <para/>
      /// </summary>
      public string CurrentSelection {
         // The cast returns null when the field holds null and throws InvalidCastException when
         // the stored value is not a string.
         get { return (string)this.Get(0); }
         set { this.Set(0, value); }
      }

      /// <summary>
      /// CurSelection From   <para/>
      /// </summary>
      public string BaseSelection {
         get { return (string)this.Get(1); }
         set { this.Set(1, value); }
      }

      /// <summary>
      /// no. records   <para/>
      /// </summary>
      public int Records {
         get { return this.GetInt32(2); }
         // The literal 02 is plain decimal 2 in C#, so this writes the same field the getter
         // reads.
         set { this.Set(02, value); }
      }

      /// <summary>
      /// Entire database<para/>
      /// </summary>
      public bool EntireDatabase {
         get { return this.GetBoolean(3); }
         set { this.Set(3, value); }
      }

      /// <summary>
      /// Selection?  <para/>
      /// </summary>
      public bool Selection {
         get { return this.GetBoolean(4); }
         set { this.Set(4, value); }
      }

      /// <summary>
      /// Replace <para/>
      /// </summary>
      public bool Replace {
         get { return this.GetBoolean(5); }
         set { this.Set(5, value); }
      }

      /// <summary>
      /// Extend <para/>
      /// </summary>
      public bool Extend {
         get { return this.GetBoolean(6); }
         set { this.Set(6, value); }
      }

      /// <summary>
      /// Count only   <para/>
      /// </summary>
      public bool Countonly {
         get { return this.GetBoolean(7); }
         set { this.Set(7, value); }
      }

      /// <summary>
      /// Count only   <para/>
      /// </summary>
      public bool CountStat {
         // Reads field 8, which is a separate flag from field 7 used by Countonly, even though
         // both summaries say Count only.
         get { return this.GetBoolean(8); }
         set { this.Set(8, value); }
      }

      /// <summary>
      /// Companies only   <para/>
      /// </summary>
      public bool Companiesonly {
         get { return this.GetBoolean(9); }
         set { this.Set(9, value); }
      }

      public bool IsNew {
         get { return this.GetBoolean(10); }
         set { this.Set(10, value); }
      }

      public bool Current {
         get { return this.GetBoolean(11); }
         set { this.Set(11, value); }
      }

   }


}
