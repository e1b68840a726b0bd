using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.Bb.BusinessObjects 
{ 
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("IB", Vertical = VerticalType.Pa)]
    public class InstBase : update.Crm.BusinessObjects.InstBase 
    {

        public InstBase() : base(BusinessObjectTools.GetInfoAreaService("IB"))
        {
        }

        // Constructor called by businessObject factory
        public InstBase(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "IB"))
        {
        }

        // Constructor for loading an existing object
        public InstBase(IServiceLocator services, update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "IB"), recordId)
        {
        }

        public InstBase(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        public InstBase(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId)
        {
        } 

      public InstBase(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo)
      {
          
      } 

      public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
      {
          return new InstBase(InfoArea); // Do not take over defaults! All necessary defaults will be taken over by the LinkId!
      }



        #region IB with all fields...
        public DateTime InstallDate { get => this.GetDate(2); set => this.Set(2, value); }
        public String ItemNo { get => (String)this.Get(3); set => this.Set(3, value); }
        public String ItemName { get => (String)this.Get(4); set => this.Set(4, value); }
        public String ProdGrp { get => (String)this.Get(5); set => this.Set(5, value); }
        public String Product { get => (String)this.Get(6); set => this.Set(6, value); }
        public String Supplier { get => (String)this.Get(7); set => this.Set(7, value); }
        public DateTime DelivDate { get => this.GetDate(8); set => this.Set(8, value); }
        public String Producer { get => (String)this.Get(9); set => this.Set(9, value); }
        public Int32 Quantity { get => this.GetInt32(10); set => this.Set(10, value); }
        public String IBUnit { get => (String)this.Get(11); set => this.Set(11, value); }
        public Int16 ProdDate { get => this.GetInt16(12); set => this.Set(12, value); }
        public String SerialNo { get => (String)this.Get(14); set => this.Set(14, value); }
        public Int16 OrdStatNo { get => this.GetInt16(15); set => this.Set(15, value); }
        public Int32 OrderNo { get => this.GetInt32(16); set => this.Set(16, value); }
        public String CustOrdno { get => (String)this.Get(17); set => this.Set(17, value); }
        public String Lessor { get => (String)this.Get(19); set => this.Set(19, value); }
        public String ServiceSuppl { get => (String)this.Get(23); set => this.Set(23, value); }
        public String ServInterval { get => (String)this.Get(26); set => this.Set(26, value); }
        public String Environm { get => (String)this.Get(30); set => this.Set(30, value); }
        public Double FlatRate { get => this.GetDouble(32); set => this.Set(32, value); }
        public String ReactTime { get => (String)this.Get(34); set => this.Set(34, value); }
        public String Usage { get => (String)this.Get(35); set => this.Set(35, value); }
        public String Name { get => (String)this.Get(36); set => this.Set(36, value); }
        public String Comment { get => (String)this.Get(37); set => this.Set(37, value); }
        public String CoPe { get => (String)this.Get(55); set => this.Set(55, value); }
        public String IBHostNr { get => (String)this.Get(61); set => this.Set(61, value); }
        public String Supplier2 { get => (String)this.Get(64); set => this.Set(64, value); }
        public String Supplier3 { get => (String)this.Get(65); set => this.Set(65, value); }
        public String Manufacturer2 { get => (String)this.Get(66); set => this.Set(66, value); }
        public String Manufacturer3 { get => (String)this.Get(67); set => this.Set(67, value); }
        public String Department { get => (String)this.Get(69); set => this.Set(69, value); }
        public String RelatedProduct { get => (String)this.Get(70); set => this.Set(70, value); }
        public Double ServiceContract { get => this.GetDouble(71); set => this.Set(71, value); }
        public Double LeaseContract { get => this.GetDouble(72); set => this.Set(72, value); }
        public String SuppEquip1 { get => (String)this.Get(73); set => this.Set(73, value); }
        public String SuppEquip2 { get => (String)this.Get(74); set => this.Set(74, value); }
        public String SuppEquip3 { get => (String)this.Get(75); set => this.Set(75, value); }
        public String SuppEquip4 { get => (String)this.Get(76); set => this.Set(76, value); }
        public String SuppEquip5 { get => (String)this.Get(77); set => this.Set(77, value); }
        public String Envir11 { get => (String)this.Get(78); set => this.Set(78, value); }
        public String Envir12 { get => (String)this.Get(79); set => this.Set(79, value); }
        public String Envir13 { get => (String)this.Get(80); set => this.Set(80, value); }
        public String Envir21 { get => (String)this.Get(81); set => this.Set(81, value); }
        public String Envir22 { get => (String)this.Get(82); set => this.Set(82, value); }
        public String Envir23 { get => (String)this.Get(83); set => this.Set(83, value); }
        public Int32 FreeN6 { get => this.GetInt32(92); set => this.Set(92, value); }
        public Int32 FreeN7 { get => this.GetInt32(93); set => this.Set(93, value); }
        public Int32 FreeN8 { get => this.GetInt32(94); set => this.Set(94, value); }
        public Int32 FreeN9 { get => this.GetInt32(95); set => this.Set(95, value); }
        public Int32 FreeN10 { get => this.GetInt32(96); set => this.Set(96, value); }
        public Int32 FreeN11 { get => this.GetInt32(97); set => this.Set(97, value); }
        public Int32 FreeN12 { get => this.GetInt32(98); set => this.Set(98, value); }
        public Int32 FreeN13 { get => this.GetInt32(99); set => this.Set(99, value); }
        public Int32 FreeN14 { get => this.GetInt32(100); set => this.Set(100, value); }
        public Int32 FreeN15 { get => this.GetInt32(101); set => this.Set(101, value); }
        public Int32 FreeN16 { get => this.GetInt32(102); set => this.Set(102, value); }
        public Int32 FreeN17 { get => this.GetInt32(103); set => this.Set(103, value); }
        public Int32 FreeN18 { get => this.GetInt32(104); set => this.Set(104, value); }
        public Int32 FreeN19 { get => this.GetInt32(105); set => this.Set(105, value); }
        public Int32 FreeN20 { get => this.GetInt32(106); set => this.Set(106, value); }
        public String FreeC6 { get => (String)this.Get(109); set => this.Set(109, value); }
        public String FreeC7 { get => (String)this.Get(110); set => this.Set(110, value); }
        public String FreeC8 { get => (String)this.Get(111); set => this.Set(111, value); }
        public String FreeC9 { get => (String)this.Get(112); set => this.Set(112, value); }
        public String FreeC10 { get => (String)this.Get(113); set => this.Set(113, value); }
        public String FreeC11 { get => (String)this.Get(114); set => this.Set(114, value); }
        public String FreeC12 { get => (String)this.Get(115); set => this.Set(115, value); }
        public String FreeC13 { get => (String)this.Get(116); set => this.Set(116, value); }
        public String FreeC14 { get => (String)this.Get(117); set => this.Set(117, value); }
        public String FreeC15 { get => (String)this.Get(118); set => this.Set(118, value); }
        public String FreeC16 { get => (String)this.Get(119); set => this.Set(119, value); }
        public String FreeC17 { get => (String)this.Get(120); set => this.Set(120, value); }
        public String FreeC18 { get => (String)this.Get(121); set => this.Set(121, value); }
        public String FreeC19 { get => (String)this.Get(122); set => this.Set(122, value); }
        public String FreeC20 { get => (String)this.Get(123); set => this.Set(123, value); }
        public DateTime FreeD6 { get => this.GetDate(126); set => this.Set(126, value); }
        public DateTime FreeD7 { get => this.GetDate(127); set => this.Set(127, value); }
        public DateTime FreeD8 { get => this.GetDate(128); set => this.Set(128, value); }
        public DateTime FreeD9 { get => this.GetDate(129); set => this.Set(129, value); }
        public DateTime FreeD10 { get => this.GetDate(130); set => this.Set(130, value); }
        public String FreeK6 { get => (String)this.Get(133); set => this.Set(133, value); }
        public String FreeK7 { get => (String)this.Get(134); set => this.Set(134, value); }
        public String FreeK8 { get => (String)this.Get(135); set => this.Set(135, value); }
        public String FreeK9 { get => (String)this.Get(136); set => this.Set(136, value); }
        public String FreeK10 { get => (String)this.Get(137); set => this.Set(137, value); }
        public DateTime FreeD11 { get => this.GetDate(138); set => this.Set(138, value); }
        public DateTime FreeD12 { get => this.GetDate(139); set => this.Set(139, value); }
        public DateTime FreeD13 { get => this.GetDate(140); set => this.Set(140, value); }
        public DateTime FreeD14 { get => this.GetDate(141); set => this.Set(141, value); }
        public DateTime FreeD15 { get => this.GetDate(142); set => this.Set(142, value); }
        public DateTime FreeD16 { get => this.GetDate(143); set => this.Set(143, value); }
        public DateTime FreeD17 { get => this.GetDate(144); set => this.Set(144, value); }
        public DateTime FreeD18 { get => this.GetDate(145); set => this.Set(145, value); }
        public DateTime FreeD19 { get => this.GetDate(146); set => this.Set(146, value); }
        public DateTime FreeD20 { get => this.GetDate(147); set => this.Set(147, value); }
        public Double FreeDec6 { get => this.GetDouble(150); set => this.Set(150, value); }
        public Double FreeDec7 { get => this.GetDouble(151); set => this.Set(151, value); }
        public Double FreeDec8 { get => this.GetDouble(152); set => this.Set(152, value); }
        public Double FreeDec9 { get => this.GetDouble(153); set => this.Set(153, value); }
        public Double FreeDec10 { get => this.GetDouble(154); set => this.Set(154, value); }
        public Double FreeP6 { get => this.GetPercent(157, 0); set => this.Set(157, value); }
        public Double FreeP7 { get => this.GetPercent(158, 0); set => this.Set(158, value); }
        public Double FreeP8 { get => this.GetPercent(159, 0); set => this.Set(159, value); }
        public String FreeCHead1 { get => (String)this.Get(160); set => this.Set(160, value); }
        public String FreeCHead2 { get => (String)this.Get(161); set => this.Set(161, value); }
        public String FreeCHead3 { get => (String)this.Get(162); set => this.Set(162, value); }
        public String IB2VFlatRate { get => (String)this.Get(163); set => this.Set(163, value); }
        public String IB2VServiceContract { get => (String)this.Get(164); set => this.Set(164, value); }
        public String IB2VLeaseContract { get => (String)this.Get(165); set => this.Set(165, value); }
        public String DelivCond1 { get => (String)this.Get(169); set => this.Set(169, value); }
        public String DelivCond2 { get => (String)this.Get(170); set => this.Set(170, value); }
        public String DispatchCondition { get => (String)this.Get(171); set => this.Set(171, value); }
        public String MatchupStatus { get => (String)this.Get(174); set => this.Set(174, value); }
        public DateTime MatchupDate { get => this.GetDate(175); set => this.Set(175, value); }
        public TimeSpan MatchupTime { get => this.GetTime(176); set => this.Set(176, value); }
        public String MatchupMode { get => (String)this.Get(177); set => this.Set(177, value); }
        public Int16 ProjStno { get => this.GetInt16(178); set => this.Set(178, value); }
        public Int32 ProjNo { get => this.GetInt32(179); set => this.Set(179, value); }
        public String Company { get => (String)this.Get(186); set => this.Set(186, value); }
        public String Projects { get => (String)this.Get(187); set => this.Set(187, value); }
        #endregion

    }

}
