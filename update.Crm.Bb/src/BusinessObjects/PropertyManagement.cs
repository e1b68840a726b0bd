using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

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
   /// Typed wrapper over info area "OZ". Field numbers from 4000 up hold tenant, creation, update,
   /// status and deletion data, while lower numbers hold the assignment's own fields.
   /// </summary>
   [CodeGenerator("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
   [Crm4.BusinessObject("OZ", Vertical = Lib2.VerticalType.edp)]
   public class PropertyManagement : Crm2.BusinessObjectBase {
      public PropertyManagement() : base(Crm2.BusinessObjectTools.GetInfoAreaService("OZ")) { }

      public PropertyManagement(Lib2.Services.IServiceLocator services) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "OZ")) { }

      public PropertyManagement(Lib2.Services.IServiceLocator services, Crm3.RecordId recordId) : this(Crm2.BusinessObjectTools.GetInfoAreaService(services, "OZ"), recordId) { }

      public PropertyManagement(Crm5.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

      public PropertyManagement(Crm5.IInfoAreaService infoArea, Crm3.RecordId recordId) : base(infoArea, recordId) { }

      public PropertyManagement(Crm4.IBusinessObject bo) : base(bo) { }

      /// <summary>
      /// Gives a fresh record bound to the same info area; no field values carry over.
      /// </summary>
      public override Crm4.IBusinessObject CreateInstance() {
         return new PropertyManagement(this.InfoArea);
      }

      /// <summary>
      /// internal ID of the function in projects<para/>
      /// </summary>
      public short ProjectsStatNo {
         get { return this.GetInt16(0); }
         set { this.Set(0, value); }
      }

      /// <summary>
      /// internal key for assigning the function in projects to the contact person<para/>
      /// </summary>
      public int ProjectsSeqNo {
         get { return this.GetInt32(1); }
         set { this.Set(1, value); }
      }

      /// <summary>
      /// Unique ID of the function in Company <para/>
      /// </summary>
      public short StatNo {
         get { return this.GetInt16(2); }
         set { this.Set(2, value); }
      }

      /// <summary>
      /// Sequence number if there are multiple records for a function in Company.<para/>
      /// </summary>
      public int SeqNo {
         get { return this.GetInt32(3); }
         set { this.Set(3, value); }
      }

      /// <summary>
      /// Dept.Abbr. M3 <para/>
      /// </summary>
      public string Department {
         get { return (string)this.Get(4); }
         set { this.Set(4, value); }
      }

      /// <summary>
      /// Product Group UCI <para/>
      /// </summary>
      public string ProdGrp {
         get { return (string)this.Get(5); }
         set { this.Set(5, value); }
      }

      /// <summary>
      /// Reference to rep. for major account mgr.<para/>
      /// </summary>
      public int AccountManagerRepID {
         get { return this.GetInt32(6); }
         set { this.Set(6, value); }
      }

      /// <summary>
      /// Reference to rep. group for major account mgr.<para/>
      /// </summary>
      public int AccountManagerRepGrpID {
         get { return this.GetInt32(7); }
         set { this.Set(7, value); }
      }

      /// <summary>
      /// Function <para/>
      /// </summary>
      public string ManagementFunction {
         get { return (string)this.Get(8); }
         set { this.Set(8, value); }
      }

      /// <summary>
      /// Function for account management<para/>
      /// </summary>
      public int RepID {
         get { return this.GetInt32(9); }
         set { this.Set(9, value); }
      }

      /// <summary>
      /// CoGrp and CoNo together with StatNo and SeqNo follow the same short group plus int number
      /// pairing as PeGrp and PeNo.
      /// </summary>
      public short CoGrp {
         get { return this.GetInt16(10); }
         set { this.Set(10, value); }
      }

      public int CoNo {
         get { return this.GetInt32(11); }
         set { this.Set(11, value); }
      }

      /// <summary>
      /// Primary Company <para/>
      /// </summary>
      public short PeGrp {
         get { return this.GetInt16(12); }
         set { this.Set(12, value); }
      }

      /// <summary>
      /// Sequence number if there are multiple records for the primary company.<para/>
      /// </summary>
      public int PeNo {
         get { return this.GetInt32(13); }
         set { this.Set(13, value); }
      }

      /// <summary>
      /// Valid from    <para/>
      /// </summary>
      public DateTime ValidFrom {
         get { return this.GetDate(14); }
         set { this.Set(14, value); }
      }

      /// <summary>
      /// Valid to  <para/>
      /// </summary>
      public DateTime ValidTo {
         get { return this.GetDate(15); }
         set { this.Set(15, value); }
      }

      /// <summary>
      /// Main contact person <para/>
      /// </summary>
      public bool MainContactPerson {
         get { return this.GetBoolean(16); }
         set { this.Set(16, value); }
      }

      /// <summary>
      /// Generated   <para/>
      /// </summary>
      public bool Generated {
         get { return this.GetBoolean(17); }
         set { this.Set(17, value); }
      }

      /// <summary>
      /// Tenant <para/>
      /// </summary>
      public int TenantNo {
         // Field 4003 sits in the high range rather than following field 17, so the low field
         // numbers skip 18.
         get { return this.GetInt32(4003);}
         set { this.Set(4003, value); }
      }

      /// <summary>
      /// Contact person for major account mgr.<para/>
      /// </summary>
      public string AccountManagerRep {
         get { return (string)this.Get(19); }
         set { this.Set(19, value); }
      }

      public string AccountManagerRepGrp {
         get { return (string)this.Get(20); }
         set { this.Set(20, value); }
      }

      /// <summary>
      /// Contact person for customer owner of function <para/>
      /// </summary>
      public string Rep {
         get { return (string)this.Get(21); }
         set { this.Set(21, value); }
      }

      /// <summary>
      /// Company in which function is performed <para/>
      /// </summary>
      public string Company {
         get { return (string)this.Get(22); }
         set { this.Set(22, value); }
      }

      /// <summary>
      /// Name oder First and Lastname as Text <para/>
      /// </summary>
      public string Person {
         get { return (string)this.Get(23); }
         set { this.Set(23, value); }
      }

      /// <summary>
      /// Record Creation DateTime<para/>
      /// Holds Record Creation DateTime<para/>
      /// </summary>
      public DateTime New {
         // Creation date and time live in separate fields, 4010 and 4015, and must be read
         // together to get a full timestamp; Upd and UpdTime do the same with 4011 and 4016.
         get { return this.GetDate(4010); }
         set { this.Set(4010, value); }
      }

      /// <summary>
      /// Record LastUpdated DateTime<para/>
      /// Holds Record LastUpdate DateTime<para/>
      /// </summary>
      public DateTime Upd {
         get { return this.GetDate(4011); }
         set { this.Set(4011, value); }
      }

      /// <summary>
      /// Deletion flag   <para/>
      /// Holds Delete Flag<para/>
      /// </summary>
      public bool DelCd {
         get { return this.GetBoolean(4013); }
         set { this.Set(4013, value); }
      }

      /// <summary>
      /// Holds Processing Status ID<para/>
      /// </summary>
      public short Astnr {
         // Field 4012 lies between the update date at 4011 and the deletion flag at 4013, so field
         // numbers here do not follow property order.
         get { return this.GetInt16(4012); }
         set { this.Set(4012, value); }
      }

      public bool CmCd {
         get { return this.GetBoolean(4014); }
         set { this.Set(4014, value); }
      }

      /// <summary>
      /// Record Creation Time<para/>
      /// Holds Record Creation Time<para/>
      /// </summary>
      public TimeSpan NewTime {
         get { return this.GetTime(4015); }
         set { this.Set(4015, value); }
      }

      /// <summary>
      /// Record LastUpdated Time<para/>
      /// Holds Record LastUpdate Time<para/>
      /// </summary>
      public TimeSpan UpdTime {
         get { return this.GetTime(4016); }
         set { this.Set(4016, value); }
      }

   }


}
