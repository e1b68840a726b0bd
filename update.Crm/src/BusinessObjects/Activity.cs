namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("AK")]
    public class Activity : BusinessObjectBase
    {
        public Activity()
            : base(BusinessObjectTools.GetInfoAreaService("AK"))
        {
        }

        public Activity(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AK"), (string)null)
        {
        }

        public Activity(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AK"), recordId)
        {
        }

        public Activity(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Activity(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Activity(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Activity(InfoArea);
        }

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

        public int SeqNo
        {
            get
            {
                return this.GetInt32(1);
            }

            set
            {
                this.Set(1, value);
            }
        }

        [BusinessObjectField("Activity")]
        public string Activity_
        {
            get
            {
                return this.Get(2);
            }

            set
            {
                this.Set(2, value);
            }
        }

        public short Level
        {
            get
            {
                return this.GetInt16(3);
            }

            set
            {
                this.Set(3, value);
            }
        }

        public DateTime Date
        {
            get
            {
                return this.GetDate(5);
            }

            set
            {
                this.Set(5, value);
            }
        }

        public string ActivityType
        {
            get
            {
                return this.Get(6);
            }

            set
            {
                this.Set(6, value);
            }
        }

        public string ActName
        {
            get
            {
                return this.Get(7);
            }

            set
            {
                this.Set(7, value);
            }
        }

        public string ActStatus
        {
            get
            {
                return this.Get(9);
            }

            set
            {
                this.Set(9, value);
            }
        }

        public string ActKey
        {
            get
            {
                return this.Get(10);
            }

            set
            {
                this.Set(10, value);
            }
        }

        public string ActivityNo
        {
            get
            {
                return this.Get(11);
            }

            set
            {
                this.Set(11, value);
            }
        }

        public string ActCategory
        {
            get
            {
                return this.Get(12);
            }

            set
            {
                this.Set(12, value);
            }
        }

        public string ActResponse
        {
            get
            {
                return this.Get(13);
            }

            set
            {
                this.Set(13, value);
            }
        }

        public string ActAdditionalID
        {
            get
            {
                return this.Get(14);
            }

            set
            {
                this.Set(14, value);
            }
        }

        public string Status
        {
            get
            {
                return this.Get(15);
            }

            set
            {
                this.Set(15, value);
            }
        }

        public int TenantNo
        {
            get
            {
                return this.GetInt32(4003);
            }

            set
            {
                this.Set(4003, value);
            }
        }

        public short CampaignStatNo
        {
            get
            {
                return this.GetInt16(17);
            }

            set
            {
                this.Set(17, value);
            }
        }

        public int CampaignSeqNo
        {
            get
            {
                return this.GetInt32(18);
            }

            set
            {
                this.Set(18, value);
            }
        }

        public string CampType
        {
            get
            {
                return this.Get(19);
            }

            set
            {
                this.Set(19, value);
            }
        }

        public DateTime ActCampStart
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

        public DateTime ActCampEnd
        {
            get
            {
                return this.GetDate(21);
            }

            set
            {
                this.Set(21, value);
            }
        }

        public string CampStatus
        {
            get
            {
                return this.Get(22);
            }

            set
            {
                this.Set(22, value);
            }
        }

        public string CampKey
        {
            get
            {
                return this.Get(23);
            }

            set
            {
                this.Set(23, value);
            }
        }

        public int RepID
        {
            get
            {
                return this.GetInt32(24);
            }

            set
            {
                this.Set(24, value);
            }
        }

        public int RepGrpID
        {
            get
            {
                return this.GetInt32(25);
            }

            set
            {
                this.Set(25, value);
            }
        }

        public string Country
        {
            get
            {
                return this.Get(26);
            }

            set
            {
                this.Set(26, value);
            }
        }

        public string Area
        {
            get
            {
                return this.Get(27);
            }

            set
            {
                this.Set(27, value);
            }
        }

        public string Document
        {
            get
            {
                return this.Get(28);
            }

            set
            {
                this.Set(28, value);
            }
        }

        public string Text
        {
            get
            {
                return this.Get(29);
            }

            set
            {
                this.Set(29, value);
            }
        }

        public string SalesStage
        {
            get
            {
                return this.Get(30);
            }

            set
            {
                this.Set(30, value);
            }
        }

        public short SalesNo
        {
            get
            {
                return this.GetInt16(31);
            }

            set
            {
                this.Set(31, value);
            }
        }

        public TimeSpan From
        {
            get
            {
                return this.GetTime(32);
            }

            set
            {
                this.Set(32, value);
            }
        }

        public TimeSpan To
        {
            get
            {
                return this.GetTime(33);
            }

            set
            {
                this.Set(33, value);
            }
        }

        public double Costs
        {
            get
            {
                return this.GetDouble(37);
            }

            set
            {
                this.Set(37, value);
            }
        }

        public string Currency
        {
            get
            {
                return this.Get(4005);
            }

            set
            {
                this.Set(4005, value);
            }
        }

        public string PublMedium
        {
            get
            {
                return this.Get(39);
            }

            set
            {
                this.Set(39, value);
            }
        }

        public string PublName
        {
            get
            {
                return this.Get(40);
            }

            set
            {
                this.Set(40, value);
            }
        }

        public DateTime PublDate
        {
            get
            {
                return this.GetDate(41);
            }

            set
            {
                this.Set(41, value);
            }
        }

        public TimeSpan PublTime
        {
            get
            {
                return this.GetTime(42);
            }

            set
            {
                this.Set(42, value);
            }
        }

        [BusinessObjectField("E-mail")]
        public string Email
        {
            get
            {
                return this.Get(43);
            }

            set
            {
                this.Set(43, value);
            }
        }

        public string Code
        {
            get
            {
                return this.Get(44);
            }

            set
            {
                this.Set(44, value);
            }
        }

        public int Xcoord
        {
            get
            {
                return this.GetInt32(45);
            }

            set
            {
                this.Set(45, value);
            }
        }

        public int Ycoord
        {
            get
            {
                return this.GetInt32(46);
            }

            set
            {
                this.Set(46, value);
            }
        }

        public string FreeK1
        {
            get
            {
                return this.Get(47);
            }

            set
            {
                this.Set(47, value);
            }
        }

        public string FreeK2
        {
            get
            {
                return this.Get(48);
            }

            set
            {
                this.Set(48, value);
            }
        }

        public string FreeK3
        {
            get
            {
                return this.Get(49);
            }

            set
            {
                this.Set(49, value);
            }
        }

        public string FreeK4
        {
            get
            {
                return this.Get(50);
            }

            set
            {
                this.Set(50, value);
            }
        }

        public string FreeK5
        {
            get
            {
                return this.Get(51);
            }

            set
            {
                this.Set(51, value);
            }
        }

        public string FreeK6
        {
            get
            {
                return this.Get(52);
            }

            set
            {
                this.Set(52, value);
            }
        }

        public string FreeK7
        {
            get
            {
                return this.Get(53);
            }

            set
            {
                this.Set(53, value);
            }
        }

        public string FreeK8
        {
            get
            {
                return this.Get(54);
            }

            set
            {
                this.Set(54, value);
            }
        }

        public string FreeK9
        {
            get
            {
                return this.Get(55);
            }

            set
            {
                this.Set(55, value);
            }
        }

        public string FreeK10
        {
            get
            {
                return this.Get(56);
            }

            set
            {
                this.Set(56, value);
            }
        }

        public string FreeC1
        {
            get
            {
                return this.Get(57);
            }

            set
            {
                this.Set(57, value);
            }
        }

        public string FreeC2
        {
            get
            {
                return this.Get(58);
            }

            set
            {
                this.Set(58, value);
            }
        }

        public string FreeC3
        {
            get
            {
                return this.Get(59);
            }

            set
            {
                this.Set(59, value);
            }
        }

        public string FreeC4
        {
            get
            {
                return this.Get(60);
            }

            set
            {
                this.Set(60, value);
            }
        }

        public string FreeC5
        {
            get
            {
                return this.Get(61);
            }

            set
            {
                this.Set(61, value);
            }
        }

        public string FreeC6
        {
            get
            {
                return this.Get(62);
            }

            set
            {
                this.Set(62, value);
            }
        }

        public string FreeC7
        {
            get
            {
                return this.Get(63);
            }

            set
            {
                this.Set(63, value);
            }
        }

        public string FreeC8
        {
            get
            {
                return this.Get(64);
            }

            set
            {
                this.Set(64, value);
            }
        }

        public string FreeC9
        {
            get
            {
                return this.Get(65);
            }

            set
            {
                this.Set(65, value);
            }
        }

        public string FreeC10
        {
            get
            {
                return this.Get(66);
            }

            set
            {
                this.Set(66, value);
            }
        }

        public int FreeN1
        {
            get
            {
                return this.GetInt32(67);
            }

            set
            {
                this.Set(67, value);
            }
        }

        public int FreeN2
        {
            get
            {
                return this.GetInt32(68);
            }

            set
            {
                this.Set(68, value);
            }
        }

        public int FreeN3
        {
            get
            {
                return this.GetInt32(69);
            }

            set
            {
                this.Set(69, value);
            }
        }

        public int FreeN4
        {
            get
            {
                return this.GetInt32(70);
            }

            set
            {
                this.Set(70, value);
            }
        }

        public int FreeN5
        {
            get
            {
                return this.GetInt32(71);
            }

            set
            {
                this.Set(71, value);
            }
        }

        public int FreeN6
        {
            get
            {
                return this.GetInt32(72);
            }

            set
            {
                this.Set(72, value);
            }
        }

        public int FreeN7
        {
            get
            {
                return this.GetInt32(73);
            }

            set
            {
                this.Set(73, value);
            }
        }

        public int FreeN8
        {
            get
            {
                return this.GetInt32(74);
            }

            set
            {
                this.Set(74, value);
            }
        }

        public int FreeN9
        {
            get
            {
                return this.GetInt32(75);
            }

            set
            {
                this.Set(75, value);
            }
        }

        public int FreeN10
        {
            get
            {
                return this.GetInt32(76);
            }

            set
            {
                this.Set(76, value);
            }
        }

        public DateTime FreeD1
        {
            get
            {
                return this.GetDate(77);
            }

            set
            {
                this.Set(77, value);
            }
        }

        public DateTime FreeD2
        {
            get
            {
                return this.GetDate(78);
            }

            set
            {
                this.Set(78, value);
            }
        }

        public DateTime FreeD3
        {
            get
            {
                return this.GetDate(79);
            }

            set
            {
                this.Set(79, value);
            }
        }

        public DateTime FreeD4
        {
            get
            {
                return this.GetDate(80);
            }

            set
            {
                this.Set(80, value);
            }
        }

        public DateTime FreeD5
        {
            get
            {
                return this.GetDate(81);
            }

            set
            {
                this.Set(81, value);
            }
        }

        public DateTime FreeD6
        {
            get
            {
                return this.GetDate(82);
            }

            set
            {
                this.Set(82, value);
            }
        }

        public DateTime FreeD7
        {
            get
            {
                return this.GetDate(83);
            }

            set
            {
                this.Set(83, value);
            }
        }

        public DateTime FreeD8
        {
            get
            {
                return this.GetDate(84);
            }

            set
            {
                this.Set(84, value);
            }
        }

        public DateTime FreeD9
        {
            get
            {
                return this.GetDate(85);
            }

            set
            {
                this.Set(85, value);
            }
        }

        public DateTime FreeD10
        {
            get
            {
                return this.GetDate(86);
            }

            set
            {
                this.Set(86, value);
            }
        }

        public bool FreeL1
        {
            get
            {
                return this.GetBoolean(87);
            }

            set
            {
                this.Set(87, value);
            }
        }

        public bool FreeL2
        {
            get
            {
                return this.GetBoolean(88);
            }

            set
            {
                this.Set(88, value);
            }
        }

        public bool FreeL3
        {
            get
            {
                return this.GetBoolean(89);
            }

            set
            {
                this.Set(89, value);
            }
        }

        public bool FreeL4
        {
            get
            {
                return this.GetBoolean(90);
            }

            set
            {
                this.Set(90, value);
            }
        }

        public bool FreeL5
        {
            get
            {
                return this.GetBoolean(91);
            }

            set
            {
                this.Set(91, value);
            }
        }

        public bool FreeL6
        {
            get
            {
                return this.GetBoolean(92);
            }

            set
            {
                this.Set(92, value);
            }
        }

        public bool FreeL7
        {
            get
            {
                return this.GetBoolean(93);
            }

            set
            {
                this.Set(93, value);
            }
        }

        public bool FreeL8
        {
            get
            {
                return this.GetBoolean(94);
            }

            set
            {
                this.Set(94, value);
            }
        }

        public bool FreeL9
        {
            get
            {
                return this.GetBoolean(95);
            }

            set
            {
                this.Set(95, value);
            }
        }

        public bool FreeL10
        {
            get
            {
                return this.GetBoolean(96);
            }

            set
            {
                this.Set(96, value);
            }
        }

        public double FreeDec1
        {
            get
            {
                return this.GetDouble(97);
            }

            set
            {
                this.Set(97, value);
            }
        }

        public double FreeDec2
        {
            get
            {
                return this.GetDouble(98);
            }

            set
            {
                this.Set(98, value);
            }
        }

        public double FreeDec3
        {
            get
            {
                return this.GetDouble(99);
            }

            set
            {
                this.Set(99, value);
            }
        }

        public double FreeDec4
        {
            get
            {
                return this.GetDouble(100);
            }

            set
            {
                this.Set(100, value);
            }
        }

        public double FreeDec5
        {
            get
            {
                return this.GetDouble(101);
            }

            set
            {
                this.Set(101, value);
            }
        }

        public double FreeDec6
        {
            get
            {
                return this.GetDouble(102);
            }

            set
            {
                this.Set(102, value);
            }
        }

        public double FreeDec7
        {
            get
            {
                return this.GetDouble(103);
            }

            set
            {
                this.Set(103, value);
            }
        }

        public double FreeDec8
        {
            get
            {
                return this.GetDouble(104);
            }

            set
            {
                this.Set(104, value);
            }
        }

        public double FreeDec9
        {
            get
            {
                return this.GetDouble(105);
            }

            set
            {
                this.Set(105, value);
            }
        }

        public double FreeDec10
        {
            get
            {
                return this.GetDouble(106);
            }

            set
            {
                this.Set(106, value);
            }
        }

        public double FreeP1
        {
            get
            {
                return this.GetPercent(107);
            }

            set
            {
                this.Set(107, value);
            }
        }

        public double FreeP2
        {
            get
            {
                return this.GetPercent(108);
            }

            set
            {
                this.Set(108, value);
            }
        }

        public double FreeP3
        {
            get
            {
                return this.GetPercent(109);
            }

            set
            {
                this.Set(109, value);
            }
        }

        public double FreeP4
        {
            get
            {
                return this.GetPercent(110);
            }

            set
            {
                this.Set(110, value);
            }
        }

        public double FreeP5
        {
            get
            {
                return this.GetPercent(111);
            }

            set
            {
                this.Set(111, value);
            }
        }

        public string AK2Vcost
        {
            get
            {
                return this.Get(117);
            }

            set
            {
                this.Set(117, value);
            }
        }

        public string AK2VFreeB1
        {
            get
            {
                return this.Get(118);
            }

            set
            {
                this.Set(118, value);
            }
        }

        public string AK2VFreeB2
        {
            get
            {
                return this.Get(119);
            }

            set
            {
                this.Set(119, value);
            }
        }

        public string AK2VFreeB3
        {
            get
            {
                return this.Get(120);
            }

            set
            {
                this.Set(120, value);
            }
        }

        public string AK2VFreeB4
        {
            get
            {
                return this.Get(121);
            }

            set
            {
                this.Set(121, value);
            }
        }

        public string AK2VFreeB5
        {
            get
            {
                return this.Get(122);
            }

            set
            {
                this.Set(122, value);
            }
        }

        public string Rep
        {
            get
            {
                return this.Get(123);
            }

            set
            {
                this.Set(123, value);
            }
        }

        public string RepGrp
        {
            get
            {
                return this.Get(124);
            }

            set
            {
                this.Set(124, value);
            }
        }

        public string Campaign
        {
            get
            {
                return this.Get(125);
            }

            set
            {
                this.Set(125, value);
            }
        }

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

        public short EventLocationCompanyStatNo
        {
            get
            {
                return this.GetInt16(132);
            }

            set
            {
                this.Set(132, value);
            }
        }

        public int EventLocationCompanySeqNo
        {
            get
            {
                return this.GetInt32(133);
            }

            set
            {
                this.Set(133, value);
            }
        }

        public string EventLocationCompany
        {
            get
            {
                return this.Get(134);
            }

            set
            {
                this.Set(134, value);
            }
        }

        public short SalesCycleStatNo
        {
            get
            {
                return this.GetInt16(135);
            }

            set
            {
                this.Set(135, value);
            }
        }

        public int SalesCycleSeqNo
        {
            get
            {
                return this.GetInt32(136);
            }

            set
            {
                this.Set(136, value);
            }
        }

        public string SalesCycle
        {
            get
            {
                return this.Get(137);
            }

            set
            {
                this.Set(137, value);
            }
        }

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
    }
}
