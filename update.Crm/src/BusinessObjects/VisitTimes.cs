namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;

    /// <exclude />
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("BZ", Vertical = VerticalType.FloorService)]
    [BusinessObject("BZ", Vertical = VerticalType.CareService)]
    public class VisitTimes : BusinessObjectBase
    {
        public VisitTimes()
            : base(BusinessObjectTools.GetInfoAreaService("BZ")) {}

        public VisitTimes(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "BZ")) {}

        public VisitTimes(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "BZ"), recordId) {}

        public VisitTimes(
            IInfoAreaService infoArea, 
            string defaultsName = null)
            : base(infoArea, defaultsName) {}

        public VisitTimes(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId) {}

        public VisitTimes(IBusinessObject bo)
            : base(bo) {}

        public override IBusinessObject CreateInstance()
        {
            return new VisitTimes(InfoArea);
        }

        public int RepID
        {
            get { return this.GetInt32(0, 0); }
            set { this.Set(0, value); }
        }

        [BusinessObjectField("Mo0700-0730")]
        public string Mo07000730
        {
            get { return this.Get(1); }
            set { this.Set(1, value); }
        }

        [BusinessObjectField("Mo0730-0800")]
        public string Mo07300800
        {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }

        [BusinessObjectField("Mo0800-0830")]
        public string Mo08000830
        {
            get { return this.Get(3); }
            set { this.Set(3, value); }
        }

        [BusinessObjectField("Mo0830-0900")]
        public string Mo08300900
        {
            get { return this.Get(4); }
            set { this.Set(4, value); }
        }

        [BusinessObjectField("Mo0900-0930")]
        public string Mo09000930
        {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }

        [BusinessObjectField("Mo0930-1000")]
        public string Mo09301000
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        [BusinessObjectField("Mo1000-1030")]
        public string Mo10001030
        {
            get { return this.Get(7); }
            set { this.Set(7, value); }
        }

        [BusinessObjectField("Mo1030-1100")]
        public string Mo10301100
        {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }

        [BusinessObjectField("Mo1100-1130")]
        public string Mo11001130
        {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }

        [BusinessObjectField("Mo1130-1200")]
        public string Mo11301200
        {
            get { return this.Get(10); }
            set { this.Set(10, value); }
        }

        [BusinessObjectField("Mo1200-1230")]
        public string Mo12001230
        {
            get { return this.Get(11); }
            set { this.Set(11, value); }
        }

        [BusinessObjectField("Mo1230-1300")]
        public string Mo12301300
        {
            get { return this.Get(12); }
            set { this.Set(12, value); }
        }

        [BusinessObjectField("Mo1300-1330")]
        public string Mo13001330
        {
            get { return this.Get(13); }
            set { this.Set(13, value); }
        }

        [BusinessObjectField("Mo1330-1400")]
        public string Mo13301400
        {
            get { return this.Get(14); }
            set { this.Set(14, value); }
        }

        [BusinessObjectField("Mo1400-1430")]
        public string Mo14001430
        {
            get { return this.Get(15); }
            set { this.Set(15, value); }
        }

        [BusinessObjectField("Mo1430-1500")]
        public string Mo14301500
        {
            get { return this.Get(16); }
            set { this.Set(16, value); }
        }

        [BusinessObjectField("Mo1500-1530")]
        public string Mo15001530
        {
            get { return this.Get(17); }
            set { this.Set(17, value); }
        }

        [BusinessObjectField("Mo1530-1600")]
        public string Mo15301600
        {
            get { return this.Get(18); }
            set { this.Set(18, value); }
        }

        [BusinessObjectField("Mo1600-1630")]
        public string Mo16001630
        {
            get { return this.Get(19); }
            set { this.Set(19, value); }
        }

        [BusinessObjectField("Mo1630-1700")]
        public string Mo16301700
        {
            get { return this.Get(20); }
            set { this.Set(20, value); }
        }

        [BusinessObjectField("Mo1700-1730")]
        public string Mo17001730
        {
            get { return this.Get(21); }
            set { this.Set(21, value); }
        }

        [BusinessObjectField("Mo1730-1800")]
        public string Mo17301800
        {
            get { return this.Get(22); }
            set { this.Set(22, value); }
        }

        [BusinessObjectField("Mo1800-1830")]
        public string Mo18001830
        {
            get { return this.Get(23); }
            set { this.Set(23, value); }
        }

        [BusinessObjectField("Mo1830-1900")]
        public string Mo18301900
        {
            get { return this.Get(24); }
            set { this.Set(24, value); }
        }

        [BusinessObjectField("Tu0700-0730")]
        public string Tu07000730
        {
            get { return this.Get(25); }
            set { this.Set(25, value); }
        }

        [BusinessObjectField("Tu0730-0800")]
        public string Tu07300800
        {
            get { return this.Get(26); }
            set { this.Set(26, value); }
        }

        [BusinessObjectField("Tu0800-0830")]
        public string Tu08000830
        {
            get { return this.Get(27); }
            set { this.Set(27, value); }
        }

        [BusinessObjectField("Tu0830-0900")]
        public string Tu08300900
        {
            get { return this.Get(28); }
            set { this.Set(28, value); }
        }

        [BusinessObjectField("Tu0900-0930")]
        public string Tu09000930
        {
            get { return this.Get(29); }
            set { this.Set(29, value); }
        }

        [BusinessObjectField("Tu0930-1000")]
        public string Tu09301000
        {
            get { return this.Get(30); }
            set { this.Set(30, value); }
        }

        [BusinessObjectField("Tu1000-1030")]
        public string Tu10001030
        {
            get { return this.Get(31); }
            set { this.Set(31, value); }
        }

        [BusinessObjectField("Tu1030-1100")]
        public string Tu10301100
        {
            get { return this.Get(32); }
            set { this.Set(32, value); }
        }

        [BusinessObjectField("Tu1100-1130")]
        public string Tu11001130
        {
            get { return this.Get(33); }
            set { this.Set(33, value); }
        }

        [BusinessObjectField("Tu1130-1200")]
        public string Tu11301200
        {
            get { return this.Get(34); }
            set { this.Set(34, value); }
        }

        [BusinessObjectField("Tu1200-1230")]
        public string Tu12001230
        {
            get { return this.Get(35); }
            set { this.Set(35, value); }
        }

        [BusinessObjectField("Tu1230-1300")]
        public string Tu12301300
        {
            get { return this.Get(36); }
            set { this.Set(36, value); }
        }

        [BusinessObjectField("Tu1300-1330")]
        public string Tu13001330
        {
            get { return this.Get(37); }
            set { this.Set(37, value); }
        }

        [BusinessObjectField("Tu1330-1400")]
        public string Tu13301400
        {
            get { return this.Get(38); }
            set { this.Set(38, value); }
        }

        [BusinessObjectField("Tu1400-1430")]
        public string Tu14001430
        {
            get { return this.Get(39); }
            set { this.Set(39, value); }
        }

        [BusinessObjectField("Tu1430-1500")]
        public string Tu14301500
        {
            get { return this.Get(40); }
            set { this.Set(40, value); }
        }

        [BusinessObjectField("Tu1500-1530")]
        public string Tu15001530
        {
            get { return this.Get(41); }
            set { this.Set(41, value); }
        }

        [BusinessObjectField("Tu1530-1600")]
        public string Tu15301600
        {
            get { return this.Get(42); }
            set { this.Set(42, value); }
        }

        [BusinessObjectField("Tu1600-1630")]
        public string Tu16001630
        {
            get { return this.Get(43); }
            set { this.Set(43, value); }
        }

        [BusinessObjectField("Tu1630-1700")]
        public string Tu16301700
        {
            get { return this.Get(44); }
            set { this.Set(44, value); }
        }

        [BusinessObjectField("Tu1700-1730")]
        public string Tu17001730
        {
            get { return this.Get(45); }
            set { this.Set(45, value); }
        }

        [BusinessObjectField("Tu1730-1800")]
        public string Tu17301800
        {
            get { return this.Get(46); }
            set { this.Set(46, value); }
        }

        [BusinessObjectField("Tu1800-1830")]
        public string Tu18001830
        {
            get { return this.Get(47); }
            set { this.Set(47, value); }
        }

        [BusinessObjectField("Tu1830-1900")]
        public string Tu18301900
        {
            get { return this.Get(48); }
            set { this.Set(48, value); }
        }

        [BusinessObjectField("We0700-0730")]
        public string We07000730
        {
            get { return this.Get(49); }
            set { this.Set(49, value); }
        }

        [BusinessObjectField("We0730-0800")]
        public string We07300800
        {
            get { return this.Get(50); }
            set { this.Set(50, value); }
        }

        [BusinessObjectField("We0800-0830")]
        public string We08000830
        {
            get { return this.Get(51); }
            set { this.Set(51, value); }
        }

        [BusinessObjectField("We0830-0900")]
        public string We08300900
        {
            get { return this.Get(52); }
            set { this.Set(52, value); }
        }

        [BusinessObjectField("We0900-0930")]
        public string We09000930
        {
            get { return this.Get(53); }
            set { this.Set(53, value); }
        }

        [BusinessObjectField("We0930-1000")]
        public string We09301000
        {
            get { return this.Get(54); }
            set { this.Set(54, value); }
        }

        [BusinessObjectField("We1000-1030")]
        public string We10001030
        {
            get { return this.Get(55); }
            set { this.Set(55, value); }
        }

        [BusinessObjectField("We1030-1100")]
        public string We10301100
        {
            get { return this.Get(56); }
            set { this.Set(56, value); }
        }

        [BusinessObjectField("We1100-1130")]
        public string We11001130
        {
            get { return this.Get(57); }
            set { this.Set(57, value); }
        }

        [BusinessObjectField("We1130-1200")]
        public string We11301200
        {
            get { return this.Get(58); }
            set { this.Set(58, value); }
        }

        [BusinessObjectField("We1200-1230")]
        public string We12001230
        {
            get { return this.Get(59); }
            set { this.Set(59, value); }
        }

        [BusinessObjectField("We1230-1300")]
        public string We12301300
        {
            get { return this.Get(60); }
            set { this.Set(60, value); }
        }

        [BusinessObjectField("We1300-1330")]
        public string We13001330
        {
            get { return this.Get(61); }
            set { this.Set(61, value); }
        }

        [BusinessObjectField("We1330-1400")]
        public string We13301400
        {
            get { return this.Get(62); }
            set { this.Set(62, value); }
        }

        [BusinessObjectField("We1400-1430")]
        public string We14001430
        {
            get { return this.Get(63); }
            set { this.Set(63, value); }
        }

        [BusinessObjectField("We1430-1500")]
        public string We14301500
        {
            get { return this.Get(64); }
            set { this.Set(64, value); }
        }

        [BusinessObjectField("We1500-1530")]
        public string We15001530
        {
            get { return this.Get(65); }
            set { this.Set(65, value); }
        }

        [BusinessObjectField("We1530-1600")]
        public string We15301600
        {
            get { return this.Get(66); }
            set { this.Set(66, value); }
        }

        [BusinessObjectField("We1600-1630")]
        public string We16001630
        {
            get { return this.Get(67); }
            set { this.Set(67, value); }
        }

        [BusinessObjectField("We1630-1700")]
        public string We16301700
        {
            get { return this.Get(68); }
            set { this.Set(68, value); }
        }

        [BusinessObjectField("We1700-1730")]
        public string We17001730
        {
            get { return this.Get(69); }
            set { this.Set(69, value); }
        }

        [BusinessObjectField("We1730-1800")]
        public string We17301800
        {
            get { return this.Get(70); }
            set { this.Set(70, value); }
        }

        [BusinessObjectField("We1800-1830")]
        public string We18001830
        {
            get { return this.Get(71); }
            set { this.Set(71, value); }
        }

        [BusinessObjectField("We1830-1900")]
        public string We18301900
        {
            get { return this.Get(72); }
            set { this.Set(72, value); }
        }

        [BusinessObjectField("Th0700-0730")]
        public string Th07000730
        {
            get { return this.Get(73); }
            set { this.Set(73, value); }
        }

        [BusinessObjectField("Th0730-0800")]
        public string Th07300800
        {
            get { return this.Get(74); }
            set { this.Set(74, value); }
        }

        [BusinessObjectField("Th0800-0830")]
        public string Th08000830
        {
            get { return this.Get(75); }
            set { this.Set(75, value); }
        }

        [BusinessObjectField("Th0830-0900")]
        public string Th08300900
        {
            get { return this.Get(76); }
            set { this.Set(76, value); }
        }

        [BusinessObjectField("Th0900-0930")]
        public string Th09000930
        {
            get { return this.Get(77); }
            set { this.Set(77, value); }
        }

        [BusinessObjectField("Th0930-1000")]
        public string Th09301000
        {
            get { return this.Get(78); }
            set { this.Set(78, value); }
        }

        [BusinessObjectField("Th1000-1030")]
        public string Th10001030
        {
            get { return this.Get(79); }
            set { this.Set(79, value); }
        }

        [BusinessObjectField("Th1030-1100")]
        public string Th10301100
        {
            get { return this.Get(80); }
            set { this.Set(80, value); }
        }

        [BusinessObjectField("Th1100-1130")]
        public string Th11001130
        {
            get { return this.Get(81); }
            set { this.Set(81, value); }
        }

        [BusinessObjectField("Th1130-1200")]
        public string Th11301200
        {
            get { return this.Get(82); }
            set { this.Set(82, value); }
        }

        [BusinessObjectField("Th1200-1230")]
        public string Th12001230
        {
            get { return this.Get(83); }
            set { this.Set(83, value); }
        }

        [BusinessObjectField("Th1230-1300")]
        public string Th12301300
        {
            get { return this.Get(84); }
            set { this.Set(84, value); }
        }

        [BusinessObjectField("Th1300-1330")]
        public string Th13001330
        {
            get { return this.Get(85); }
            set { this.Set(85, value); }
        }

        [BusinessObjectField("Th1330-1400")]
        public string Th13301400
        {
            get { return this.Get(86); }
            set { this.Set(86, value); }
        }

        [BusinessObjectField("Th1400-1430")]
        public string Th14001430
        {
            get { return this.Get(87); }
            set { this.Set(87, value); }
        }

        [BusinessObjectField("Th1430-1500")]
        public string Th14301500
        {
            get { return this.Get(88); }
            set { this.Set(88, value); }
        }

        [BusinessObjectField("Th1500-1530")]
        public string Th15001530
        {
            get { return this.Get(89); }
            set { this.Set(89, value); }
        }

        [BusinessObjectField("Th1530-1600")]
        public string Th15301600
        {
            get { return this.Get(90); }
            set { this.Set(90, value); }
        }

        [BusinessObjectField("Th1600-1630")]
        public string Th16001630
        {
            get { return this.Get(91); }
            set { this.Set(91, value); }
        }

        [BusinessObjectField("Th1630-1700")]
        public string Th16301700
        {
            get { return this.Get(92); }
            set { this.Set(92, value); }
        }

        [BusinessObjectField("Th1700-1730")]
        public string Th17001730
        {
            get { return this.Get(93); }
            set { this.Set(93, value); }
        }

        [BusinessObjectField("Th1730-1800")]
        public string Th17301800
        {
            get { return this.Get(94); }
            set { this.Set(94, value); }
        }

        [BusinessObjectField("Th1800-1830")]
        public string Th18001830
        {
            get { return this.Get(95); }
            set { this.Set(95, value); }
        }

        [BusinessObjectField("Th1830-1900")]
        public string Th18301900
        {
            get { return this.Get(96); }
            set { this.Set(96, value); }
        }

        [BusinessObjectField("Fr0700-0730")]
        public string Fr07000730
        {
            get { return this.Get(97); }
            set { this.Set(97, value); }
        }

        [BusinessObjectField("Fr0730-0800")]
        public string Fr07300800
        {
            get { return this.Get(98); }
            set { this.Set(98, value); }
        }

        [BusinessObjectField("Fr0800-0830")]
        public string Fr08000830
        {
            get { return this.Get(99); }
            set { this.Set(99, value); }
        }

        [BusinessObjectField("Fr0830-0900")]
        public string Fr08300900
        {
            get { return this.Get(100); }
            set { this.Set(100, value); }
        }

        [BusinessObjectField("Fr0900-0930")]
        public string Fr09000930
        {
            get { return this.Get(101); }
            set { this.Set(101, value); }
        }

        [BusinessObjectField("Fr0930-1000")]
        public string Fr09301000
        {
            get { return this.Get(102); }
            set { this.Set(102, value); }
        }

        [BusinessObjectField("Fr1000-1030")]
        public string Fr10001030
        {
            get { return this.Get(103); }
            set { this.Set(103, value); }
        }

        [BusinessObjectField("Fr1030-1100")]
        public string Fr10301100
        {
            get { return this.Get(104); }
            set { this.Set(104, value); }
        }

        [BusinessObjectField("Fr1100-1130")]
        public string Fr11001130
        {
            get { return this.Get(105); }
            set { this.Set(105, value); }
        }

        [BusinessObjectField("Fr1130-1200")]
        public string Fr11301200
        {
            get { return this.Get(106); }
            set { this.Set(106, value); }
        }

        [BusinessObjectField("Fr1200-1230")]
        public string Fr12001230
        {
            get { return this.Get(107); }
            set { this.Set(107, value); }
        }

        [BusinessObjectField("Fr1230-1300")]
        public string Fr12301300
        {
            get { return this.Get(108); }
            set { this.Set(108, value); }
        }

        [BusinessObjectField("Fr1300-1330")]
        public string Fr13001330
        {
            get { return this.Get(109); }
            set { this.Set(109, value); }
        }

        [BusinessObjectField("Fr1330-1400")]
        public string Fr13301400
        {
            get { return this.Get(110); }
            set { this.Set(110, value); }
        }

        [BusinessObjectField("Fr1400-1430")]
        public string Fr14001430
        {
            get { return this.Get(111); }
            set { this.Set(111, value); }
        }

        [BusinessObjectField("Fr1430-1500")]
        public string Fr14301500
        {
            get { return this.Get(112); }
            set { this.Set(112, value); }
        }

        [BusinessObjectField("Fr1500-1530")]
        public string Fr15001530
        {
            get { return this.Get(113); }
            set { this.Set(113, value); }
        }

        [BusinessObjectField("Fr1530-1600")]
        public string Fr15301600
        {
            get { return this.Get(114); }
            set { this.Set(114, value); }
        }

        [BusinessObjectField("Fr1600-1630")]
        public string Fr16001630
        {
            get { return this.Get(115); }
            set { this.Set(115, value); }
        }

        [BusinessObjectField("Fr1630-1700")]
        public string Fr16301700
        {
            get { return this.Get(116); }
            set { this.Set(116, value); }
        }

        [BusinessObjectField("Fr1700-1730")]
        public string Fr17001730
        {
            get { return this.Get(117); }
            set { this.Set(117, value); }
        }

        [BusinessObjectField("Fr1730-1800")]
        public string Fr17301800
        {
            get { return this.Get(118); }
            set { this.Set(118, value); }
        }

        [BusinessObjectField("Fr1800-1830")]
        public string Fr18001830
        {
            get { return this.Get(119); }
            set { this.Set(119, value); }
        }

        [BusinessObjectField("Fr1830-1900")]
        public string Fr18301900
        {
            get { return this.Get(120); }
            set { this.Set(120, value); }
        }

        [BusinessObjectField("Sa0700-0730")]
        public string Sa07000730
        {
            get { return this.Get(121); }
            set { this.Set(121, value); }
        }

        [BusinessObjectField("Sa0730-0800")]
        public string Sa07300800
        {
            get { return this.Get(122); }
            set { this.Set(122, value); }
        }

        [BusinessObjectField("Sa0800-0830")]
        public string Sa08000830
        {
            get { return this.Get(123); }
            set { this.Set(123, value); }
        }

        [BusinessObjectField("Sa0830-0900")]
        public string Sa08300900
        {
            get { return this.Get(124); }
            set { this.Set(124, value); }
        }

        [BusinessObjectField("Sa0900-0930")]
        public string Sa09000930
        {
            get { return this.Get(125); }
            set { this.Set(125, value); }
        }

        [BusinessObjectField("Sa0930-1000")]
        public string Sa09301000
        {
            get { return this.Get(126); }
            set { this.Set(126, value); }
        }

        [BusinessObjectField("Sa1000-1030")]
        public string Sa10001030
        {
            get { return this.Get(127); }
            set { this.Set(127, value); }
        }

        [BusinessObjectField("Sa1030-1100")]
        public string Sa10301100
        {
            get { return this.Get(128); }
            set { this.Set(128, value); }
        }

        [BusinessObjectField("Sa1100-1130")]
        public string Sa11001130
        {
            get { return this.Get(129); }
            set { this.Set(129, value); }
        }

        [BusinessObjectField("Sa1130-1200")]
        public string Sa11301200
        {
            get { return this.Get(130); }
            set { this.Set(130, value); }
        }

        [BusinessObjectField("Sa1200-1230")]
        public string Sa12001230
        {
            get { return this.Get(131); }
            set { this.Set(131, value); }
        }

        [BusinessObjectField("Sa1230-1300")]
        public string Sa12301300
        {
            get { return this.Get(132); }
            set { this.Set(132, value); }
        }

        [BusinessObjectField("Sa1300-1330")]
        public string Sa13001330
        {
            get { return this.Get(133); }
            set { this.Set(133, value); }
        }

        [BusinessObjectField("Sa1330-1400")]
        public string Sa13301400
        {
            get { return this.Get(134); }
            set { this.Set(134, value); }
        }

        [BusinessObjectField("Sa1400-1430")]
        public string Sa14001430
        {
            get { return this.Get(135); }
            set { this.Set(135, value); }
        }

        [BusinessObjectField("Sa1430-1500")]
        public string Sa14301500
        {
            get { return this.Get(136); }
            set { this.Set(136, value); }
        }

        [BusinessObjectField("Sa1500-1530")]
        public string Sa15001530
        {
            get { return this.Get(137); }
            set { this.Set(137, value); }
        }

        [BusinessObjectField("Sa1530-1600")]
        public string Sa15301600
        {
            get { return this.Get(138); }
            set { this.Set(138, value); }
        }

        [BusinessObjectField("Sa1600-1630")]
        public string Sa16001630
        {
            get { return this.Get(139); }
            set { this.Set(139, value); }
        }

        [BusinessObjectField("Sa1630-1700")]
        public string Sa16301700
        {
            get { return this.Get(140); }
            set { this.Set(140, value); }
        }

        [BusinessObjectField("Sa1700-1730")]
        public string Sa17001730
        {
            get { return this.Get(141); }
            set { this.Set(141, value); }
        }

        [BusinessObjectField("Sa1730-1800")]
        public string Sa17301800
        {
            get { return this.Get(142); }
            set { this.Set(142, value); }
        }

        [BusinessObjectField("Sa1800-1830")]
        public string Sa18001830
        {
            get { return this.Get(143); }
            set { this.Set(143, value); }
        }

        [BusinessObjectField("Sa1830-1900")]
        public string Sa18301900
        {
            get { return this.Get(144); }
            set { this.Set(144, value); }
        }

        [BusinessObjectField("Su0700-0730")]
        public string Su07000730
        {
            get { return this.Get(145); }
            set { this.Set(145, value); }
        }

        [BusinessObjectField("Su0730-0800")]
        public string Su07300800
        {
            get { return this.Get(146); }
            set { this.Set(146, value); }
        }

        [BusinessObjectField("Su0800-0830")]
        public string Su08000830
        {
            get { return this.Get(147); }
            set { this.Set(147, value); }
        }

        [BusinessObjectField("Su0830-0900")]
        public string Su08300900
        {
            get { return this.Get(148); }
            set { this.Set(148, value); }
        }

        [BusinessObjectField("Su0900-0930")]
        public string Su09000930
        {
            get { return this.Get(149); }
            set { this.Set(149, value); }
        }

        [BusinessObjectField("Su0930-1000")]
        public string Su09301000
        {
            get { return this.Get(150); }
            set { this.Set(150, value); }
        }

        [BusinessObjectField("Su1000-1030")]
        public string Su10001030
        {
            get { return this.Get(151); }
            set { this.Set(151, value); }
        }

        [BusinessObjectField("Su1030-1100")]
        public string Su10301100
        {
            get { return this.Get(152); }
            set { this.Set(152, value); }
        }

        [BusinessObjectField("Su1100-1130")]
        public string Su11001130
        {
            get { return this.Get(153); }
            set { this.Set(153, value); }
        }

        [BusinessObjectField("Su1130-1200")]
        public string Su11301200
        {
            get { return this.Get(154); }
            set { this.Set(154, value); }
        }

        [BusinessObjectField("Su1200-1230")]
        public string Su12001230
        {
            get { return this.Get(155); }
            set { this.Set(155, value); }
        }

        [BusinessObjectField("Su1230-1300")]
        public string Su12301300
        {
            get { return this.Get(156); }
            set { this.Set(156, value); }
        }

        [BusinessObjectField("Su1300-1330")]
        public string Su13001330
        {
            get { return this.Get(157); }
            set { this.Set(157, value); }
        }

        [BusinessObjectField("Su1330-1400")]
        public string Su13301400
        {
            get { return this.Get(158); }
            set { this.Set(158, value); }
        }

        [BusinessObjectField("Su1400-1430")]
        public string Su14001430
        {
            get { return this.Get(159); }
            set { this.Set(159, value); }
        }

        [BusinessObjectField("Su1430-1500")]
        public string Su14301500
        {
            get { return this.Get(160); }
            set { this.Set(160, value); }
        }

        [BusinessObjectField("Su1500-1530")]
        public string Su15001530
        {
            get { return this.Get(161); }
            set { this.Set(161, value); }
        }

        [BusinessObjectField("Su1530-1600")]
        public string Su15301600
        {
            get { return this.Get(162); }
            set { this.Set(162, value); }
        }

        [BusinessObjectField("Su1600-1630")]
        public string Su16001630
        {
            get { return this.Get(163); }
            set { this.Set(163, value); }
        }

        [BusinessObjectField("Su1630-1700")]
        public string Su16301700
        {
            get { return this.Get(164); }
            set { this.Set(164, value); }
        }

        [BusinessObjectField("Su1700-1730")]
        public string Su17001730
        {
            get { return this.Get(165); }
            set { this.Set(165, value); }
        }

        [BusinessObjectField("Su1730-1800")]
        public string Su17301800
        {
            get { return this.Get(166); }
            set { this.Set(166, value); }
        }

        [BusinessObjectField("Su1800-1830")]
        public string Su18001830
        {
            get { return this.Get(167); }
            set { this.Set(167, value); }
        }

        [BusinessObjectField("Su1830-1900")]
        public string Su18301900
        {
            get { return this.Get(168); }
            set { this.Set(168, value); }
        }

        public short VisitFrq
        {
            get { return this.GetInt16(169); }
            set { this.Set(169, value); }
        }

        public string VisitUnit
        {
            get { return this.Get(170); }
            set { this.Set(170, value); }
        }

        public string Text
        {
            get { return this.Get(172); }
            set { this.Set(172, value); }
        }

        public string Person
        {
            get { return this.Get(VisitTimesFieldIds.Person); }
            set { this.Set(VisitTimesFieldIds.Person, value); }
        }

        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        public short CoGrp
        {
            get { return this.GetInt16(VisitTimesFieldIds.CoGrp); }
            set { this.Set(VisitTimesFieldIds.CoGrp, value); }
        }

        public int CoNo
        {
            get { return this.GetInt32(VisitTimesFieldIds.CoNo, 0); }
            set { this.Set(VisitTimesFieldIds.CoNo, value); }
        }

        public short PeGrp
        {
            get { return this.GetInt16(VisitTimesFieldIds.PeGrp); }
            set { this.Set(VisitTimesFieldIds.PeGrp, value); }
        }

        public int PeNo
        {
            get { return this.GetInt32(VisitTimesFieldIds.PeNo, 0); }
            set { this.Set(VisitTimesFieldIds.PeNo, value); }
        }

        public int RepGrpID
        {
            get { return this.GetInt32(183, 0); }
            set { this.Set(183, value); }
        }

        public string Rep
        {
            get { return this.Get(184); }
            set { this.Set(184, value); }
        }

        public string RepGrp
        {
            get { return this.Get(185); }
            set { this.Set(185, value); }
        }

        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
