#region using
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

using update.Crm.Schema;
#endregion

namespace update.Crm.BusinessObjects
{
	/// <summary>
	/// Business Object für Umsatzstatistik (ST)
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("ST", Vertical = VerticalType.Sales)]
	[BusinessObject("ST", Vertical = VerticalType.Service)]
	public class RevenueStatistics : BusinessObjectBase
	{
		#region Constructors (6)
		public RevenueStatistics()
			: base(BusinessObjectTools.GetInfoAreaService("ST")) { }

		public RevenueStatistics(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "ST")) { }

		public RevenueStatistics(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "ST"), recordId) { }

		public RevenueStatistics(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public RevenueStatistics(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public RevenueStatistics(IBusinessObject bo) : base(bo) { }
		#endregion // Constructors

		#region Public Methods (1)

		public override IBusinessObject CreateInstance() { return new RevenueStatistics(InfoArea); }

		#endregion // Public Methods
		#region Properties (180)

		/// <summary>Jahr</summary>
		public Int16 Year { get { return this.GetInt16(0); } set { ((IBusinessObject)this).Set(0, value); } }
		/// <summary>Monat</summary>
		public Int16 Month { get { return this.GetInt16(1); } set { ((IBusinessObject)this).Set(1, value); } }
		/// <summary>Einheit-Nummer</summary>
		public String Unit { get { return Get(6); } set { Set(6, value); } }
		/// <summary>Artikelnummer</summary>
		public String ItemNo { get { return Get(7); } set { Set(7, value); } }
		public Int32 RepID { get { return this.GetInt32(9); } set { ((IBusinessObject)this).Set(9, value); } }
		public String Area { get { return Get(10); } set { Set(10, value); } }
		/// <summary>Umsatz</summary>
		public String ST0RevCol { get { return Get(11); } set { Set(11, value); } }
		/// <summary>Umsatz</summary>
		public String ST1RevCol { get { return Get(12); } set { Set(12, value); } }
		/// <summary>Umsatz</summary>
		public String ST2RevCol { get { return Get(13); } set { Set(13, value); } }
		/// <summary>Umsatz</summary>
		public String ST3RevCol { get { return Get(14); } set { Set(14, value); } }
		/// <summary>Umsatz</summary>
		public String ST4RevCol { get { return Get(15); } set { Set(15, value); } }
		/// <summary>Umsatz</summary>
		public String ST5RevCol { get { return Get(16); } set { Set(16, value); } }
		/// <summary>Umsatz</summary>
		public String ST6RevCol { get { return Get(17); } set { Set(17, value); } }
		/// <summary>Umsatz</summary>
		public String ST7RevCol { get { return Get(18); } set { Set(18, value); } }
		/// <summary>Umsatz</summary>
		public String ST8RevCol { get { return Get(19); } set { Set(19, value); } }
		/// <summary>Umsatz</summary>
		public String ST1RevRow { get { return Get(20); } set { Set(20, value); } }
		/// <summary>Umsatz</summary>
		public String ST2RevRow { get { return Get(21); } set { Set(21, value); } }
		/// <summary>Umsatz</summary>
		public String ST3RevRow { get { return Get(22); } set { Set(22, value); } }
		/// <summary>Umsatz</summary>
		public String ST4RevRow { get { return Get(23); } set { Set(23, value); } }
		/// <summary>Umsatz</summary>
		public String ST5RevRow { get { return Get(24); } set { Set(24, value); } }
		/// <summary>Umsatz</summary>
		public String ST6RevRow { get { return Get(25); } set { Set(25, value); } }
		/// <summary>Umsatz</summary>
		public String ST7RevRow { get { return Get(26); } set { Set(26, value); } }
		/// <summary>Umsatz</summary>
		public String ST8RevRow { get { return Get(27); } set { Set(27, value); } }
		/// <summary>Umsatz</summary>
		public String ST9RevRow { get { return Get(28); } set { Set(28, value); } }
		/// <summary>Umsatz</summary>
		public String ST10RevRow { get { return Get(29); } set { Set(29, value); } }
		/// <summary>Umsatz</summary>
		public String ST11RevRow { get { return Get(30); } set { Set(30, value); } }
		/// <summary>Umsatz</summary>
		public String ST12RevRow { get { return Get(31); } set { Set(31, value); } }
		/// <summary>Umsatz gesamt</summary>
		public String Total { get { return Get(32); } set { Set(32, value); } }
		/// <summary>Plan</summary>
		public String Plan { get { return Get(33); } set { Set(33, value); } }
		/// <summary>Zielerreichung</summary>
		public String TargPerfComp { get { return Get(34); } set { Set(34, value); } }


		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST1RevDate { get { return this.GetDate(35); } set { ((IBusinessObject)this).Set(35, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST2RevDate { get { return this.GetDate(36); } set { ((IBusinessObject)this).Set(36, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST3RevDate { get { return this.GetDate(37); } set { ((IBusinessObject)this).Set(37, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST4RevDate { get { return this.GetDate(38); } set { ((IBusinessObject)this).Set(38, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST5RevDate { get { return this.GetDate(39); } set { ((IBusinessObject)this).Set(39, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST6RevDate { get { return this.GetDate(40); } set { ((IBusinessObject)this).Set(40, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST7RevDate { get { return this.GetDate(41); } set { ((IBusinessObject)this).Set(41, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST8RevDate { get { return this.GetDate(42); } set { ((IBusinessObject)this).Set(42, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST9RevDate { get { return this.GetDate(43); } set { ((IBusinessObject)this).Set(43, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST10RevDate { get { return this.GetDate(44); } set { ((IBusinessObject)this).Set(44, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST11RevDate { get { return this.GetDate(45); } set { ((IBusinessObject)this).Set(45, value); } }
		/// <summary>Letztes Umsatzdatum</summary>
		public DateTime ST12RevDate { get { return this.GetDate(46); } set { ((IBusinessObject)this).Set(46, value); } }
		/// <summary>Letztes Umsatzdatum gesamt</summary>
		public DateTime PresRevDate { get { return this.GetDate(47); } set { ((IBusinessObject)this).Set(47, value); } }


		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST1CurrRev { get { return ((IBusinessObject)this).GetDouble(48); } set { ((IBusinessObject)this).Set(48, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST2CurrRev { get { return ((IBusinessObject)this).GetDouble(49); } set { ((IBusinessObject)this).Set(49, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST3CurrRev { get { return ((IBusinessObject)this).GetDouble(50); } set { ((IBusinessObject)this).Set(50, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST4CurrRev { get { return ((IBusinessObject)this).GetDouble(51); } set { ((IBusinessObject)this).Set(51, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST5CurrRev { get { return ((IBusinessObject)this).GetDouble(52); } set { ((IBusinessObject)this).Set(52, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST6CurrRev { get { return ((IBusinessObject)this).GetDouble(53); } set { ((IBusinessObject)this).Set(53, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST7CurrRev { get { return ((IBusinessObject)this).GetDouble(54); } set { ((IBusinessObject)this).Set(54, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST8CurrRev { get { return ((IBusinessObject)this).GetDouble(55); } set { ((IBusinessObject)this).Set(55, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST9CurrRev { get { return ((IBusinessObject)this).GetDouble(56); } set { ((IBusinessObject)this).Set(56, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST10CurrRev { get { return ((IBusinessObject)this).GetDouble(57); } set { ((IBusinessObject)this).Set(57, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST11CurrRev { get { return ((IBusinessObject)this).GetDouble(58); } set { ((IBusinessObject)this).Set(58, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST12CurrRev { get { return ((IBusinessObject)this).GetDouble(59); } set { ((IBusinessObject)this).Set(59, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double TotalCurrRev { get { return ((IBusinessObject)this).GetDouble(60); } set { ((IBusinessObject)this).Set(60, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST1RevPY { get { return ((IBusinessObject)this).GetDouble(61); } set { ((IBusinessObject)this).Set(61, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST2RevPY { get { return ((IBusinessObject)this).GetDouble(62); } set { ((IBusinessObject)this).Set(62, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST3RevPY { get { return ((IBusinessObject)this).GetDouble(63); } set { ((IBusinessObject)this).Set(63, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST4RevPY { get { return ((IBusinessObject)this).GetDouble(64); } set { ((IBusinessObject)this).Set(64, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST5RevPY { get { return ((IBusinessObject)this).GetDouble(65); } set { ((IBusinessObject)this).Set(65, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST6RevPY { get { return ((IBusinessObject)this).GetDouble(66); } set { ((IBusinessObject)this).Set(66, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST7RevPY { get { return ((IBusinessObject)this).GetDouble(67); } set { ((IBusinessObject)this).Set(67, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST8RevPY { get { return ((IBusinessObject)this).GetDouble(68); } set { ((IBusinessObject)this).Set(68, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST9RevPY { get { return ((IBusinessObject)this).GetDouble(69); } set { ((IBusinessObject)this).Set(69, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST10RevPY { get { return ((IBusinessObject)this).GetDouble(70); } set { ((IBusinessObject)this).Set(70, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST11RevPY { get { return ((IBusinessObject)this).GetDouble(71); } set { ((IBusinessObject)this).Set(71, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST12RevPY { get { return ((IBusinessObject)this).GetDouble(72); } set { ((IBusinessObject)this).Set(72, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double TotalRevPY { get { return ((IBusinessObject)this).GetDouble(73); } set { ((IBusinessObject)this).Set(73, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST1RevDevP { get { return this.GetPercent(74); } set { ((IBusinessObject)this).Set(74, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST2RevDevP { get { return this.GetPercent(75); } set { ((IBusinessObject)this).Set(75, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST3RevDevP { get { return this.GetPercent(76); } set { ((IBusinessObject)this).Set(76, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST4RevDevP { get { return this.GetPercent(77); } set { ((IBusinessObject)this).Set(77, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST5RevDevP { get { return this.GetPercent(78); } set { ((IBusinessObject)this).Set(78, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST6RevDevP { get { return this.GetPercent(79); } set { ((IBusinessObject)this).Set(79, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST7RevDevP { get { return this.GetPercent(80); } set { ((IBusinessObject)this).Set(80, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST8RevDevP { get { return this.GetPercent(81); } set { ((IBusinessObject)this).Set(81, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST9RevDevP { get { return this.GetPercent(82); } set { ((IBusinessObject)this).Set(82, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST10RevDevP { get { return this.GetPercent(83); } set { ((IBusinessObject)this).Set(83, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST11RevDevP { get { return this.GetPercent(84); } set { ((IBusinessObject)this).Set(84, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST12RevDevP { get { return this.GetPercent(85); } set { ((IBusinessObject)this).Set(85, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double TotalRevDevP { get { return this.GetPercent(86); } set { ((IBusinessObject)this).Set(86, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST1RevDevAbs { get { return ((IBusinessObject)this).GetDouble(87); } set { ((IBusinessObject)this).Set(87, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST2RevDevAbs { get { return ((IBusinessObject)this).GetDouble(88); } set { ((IBusinessObject)this).Set(88, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST3RevDevAbs { get { return ((IBusinessObject)this).GetDouble(89); } set { ((IBusinessObject)this).Set(89, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST4RevDevAbs { get { return ((IBusinessObject)this).GetDouble(90); } set { ((IBusinessObject)this).Set(90, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST5RevDevAbs { get { return ((IBusinessObject)this).GetDouble(91); } set { ((IBusinessObject)this).Set(91, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST6RevDevAbs { get { return ((IBusinessObject)this).GetDouble(92); } set { ((IBusinessObject)this).Set(92, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST7RevDevAbs { get { return ((IBusinessObject)this).GetDouble(93); } set { ((IBusinessObject)this).Set(93, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST8RevDevAbs { get { return ((IBusinessObject)this).GetDouble(94); } set { ((IBusinessObject)this).Set(94, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST9RevDevAbs { get { return ((IBusinessObject)this).GetDouble(95); } set { ((IBusinessObject)this).Set(95, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST10RevDevAbs { get { return ((IBusinessObject)this).GetDouble(96); } set { ((IBusinessObject)this).Set(96, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST11RevDevAbs { get { return ((IBusinessObject)this).GetDouble(97); } set { ((IBusinessObject)this).Set(97, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST12RevDevAbs { get { return ((IBusinessObject)this).GetDouble(98); } set { ((IBusinessObject)this).Set(98, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double TotalRevDevAbs { get { return ((IBusinessObject)this).GetDouble(99); } set { ((IBusinessObject)this).Set(99, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST1CurrRevCum { get { return ((IBusinessObject)this).GetDouble(100); } set { ((IBusinessObject)this).Set(100, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST2CurrRevCum { get { return ((IBusinessObject)this).GetDouble(101); } set { ((IBusinessObject)this).Set(101, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST3CurrRevCum { get { return ((IBusinessObject)this).GetDouble(102); } set { ((IBusinessObject)this).Set(102, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST4CurrRevCum { get { return ((IBusinessObject)this).GetDouble(103); } set { ((IBusinessObject)this).Set(103, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST5CurrRevCum { get { return ((IBusinessObject)this).GetDouble(104); } set { ((IBusinessObject)this).Set(104, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST6CurrRevCum { get { return ((IBusinessObject)this).GetDouble(105); } set { ((IBusinessObject)this).Set(105, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST7CurrRevCum { get { return ((IBusinessObject)this).GetDouble(106); } set { ((IBusinessObject)this).Set(106, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST8CurrRevCum { get { return ((IBusinessObject)this).GetDouble(107); } set { ((IBusinessObject)this).Set(107, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST9CurrRevCum { get { return ((IBusinessObject)this).GetDouble(108); } set { ((IBusinessObject)this).Set(108, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST10CurrRevCum { get { return ((IBusinessObject)this).GetDouble(109); } set { ((IBusinessObject)this).Set(109, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST11CurrRevCum { get { return ((IBusinessObject)this).GetDouble(110); } set { ((IBusinessObject)this).Set(110, value); } }
		/// <summary>Monatsumsatz im laufenden Jahr</summary>
		public Double ST12CurrRevCum { get { return ((IBusinessObject)this).GetDouble(111); } set { ((IBusinessObject)this).Set(111, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST1RevPYCum { get { return ((IBusinessObject)this).GetDouble(112); } set { ((IBusinessObject)this).Set(112, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST2RevPYCum { get { return ((IBusinessObject)this).GetDouble(113); } set { ((IBusinessObject)this).Set(113, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST3RevPYCum { get { return ((IBusinessObject)this).GetDouble(114); } set { ((IBusinessObject)this).Set(114, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST4RevPYCum { get { return ((IBusinessObject)this).GetDouble(115); } set { ((IBusinessObject)this).Set(115, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST5RevPYCum { get { return ((IBusinessObject)this).GetDouble(116); } set { ((IBusinessObject)this).Set(116, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST6RevPYCum { get { return ((IBusinessObject)this).GetDouble(117); } set { ((IBusinessObject)this).Set(117, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST7RevPYCum { get { return ((IBusinessObject)this).GetDouble(118); } set { ((IBusinessObject)this).Set(118, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST8RevPYCum { get { return ((IBusinessObject)this).GetDouble(119); } set { ((IBusinessObject)this).Set(119, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST9RevPYCum { get { return ((IBusinessObject)this).GetDouble(120); } set { ((IBusinessObject)this).Set(120, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST10RevPYCum { get { return ((IBusinessObject)this).GetDouble(121); } set { ((IBusinessObject)this).Set(121, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST11RevPYCum { get { return ((IBusinessObject)this).GetDouble(122); } set { ((IBusinessObject)this).Set(122, value); } }
		/// <summary>Umsatz im Vorjahr</summary>
		public Double ST12RevPYCum { get { return ((IBusinessObject)this).GetDouble(123); } set { ((IBusinessObject)this).Set(123, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST1RevDevCumP { get { return this.GetPercent(124); } set { ((IBusinessObject)this).Set(124, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST2RevDevCumP { get { return this.GetPercent(125); } set { ((IBusinessObject)this).Set(125, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST3RevDevCumP { get { return this.GetPercent(126); } set { ((IBusinessObject)this).Set(126, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST4RevDevCumP { get { return this.GetPercent(127); } set { ((IBusinessObject)this).Set(127, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST5RevDevCumP { get { return this.GetPercent(128); } set { ((IBusinessObject)this).Set(128, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST6RevDevCumP { get { return this.GetPercent(129); } set { ((IBusinessObject)this).Set(129, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST7RevDevCumP { get { return this.GetPercent(130); } set { ((IBusinessObject)this).Set(130, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST8RevDevCumP { get { return this.GetPercent(131); } set { ((IBusinessObject)this).Set(131, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST9RevDevCumP { get { return this.GetPercent(132); } set { ((IBusinessObject)this).Set(132, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST10RevDevCumP { get { return this.GetPercent(133); } set { ((IBusinessObject)this).Set(133, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST11RevDevCumP { get { return this.GetPercent(134); } set { ((IBusinessObject)this).Set(134, value); } }
		/// <summary>Umsatzabweichung in %</summary>
		public Double ST12RevDevCumP { get { return this.GetPercent(135); } set { ((IBusinessObject)this).Set(135, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST1RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(136); } set { ((IBusinessObject)this).Set(136, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST2RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(137); } set { ((IBusinessObject)this).Set(137, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST3RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(138); } set { ((IBusinessObject)this).Set(138, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST4RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(139); } set { ((IBusinessObject)this).Set(139, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST5RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(140); } set { ((IBusinessObject)this).Set(140, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST6RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(141); } set { ((IBusinessObject)this).Set(141, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST7RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(142); } set { ((IBusinessObject)this).Set(142, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST8RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(143); } set { ((IBusinessObject)this).Set(143, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST9RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(144); } set { ((IBusinessObject)this).Set(144, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST10RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(145); } set { ((IBusinessObject)this).Set(145, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST11RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(146); } set { ((IBusinessObject)this).Set(146, value); } }
		/// <summary>Umsatzabweichung absolut</summary>
		public Double ST12RevDevCumAbs { get { return ((IBusinessObject)this).GetDouble(147); } set { ((IBusinessObject)this).Set(147, value); } }
		/// <summary>Datum Plan</summary>
		public DateTime RevPlanDate { get { return this.GetDate(148); } set { ((IBusinessObject)this).Set(148, value); } }
		/// <summary>Planumsatz akt.</summary>
		public Double RevPlanCurr { get { return ((IBusinessObject)this).GetDouble(149); } set { ((IBusinessObject)this).Set(149, value); } }
		/// <summary>Planumsatz Vorgaenger</summary>
		public Double RevPlanPrevPY { get { return ((IBusinessObject)this).GetDouble(150); } set { ((IBusinessObject)this).Set(150, value); } }
		/// <summary>Zielerreichung % akt.</summary>
		public Double RevTargPerfCurrP { get { return this.GetPercent(151); } set { ((IBusinessObject)this).Set(151, value); } }
		/// <summary>Zielerreichung absolut</summary>
		public Double RevTargPerfAbs { get { return ((IBusinessObject)this).GetDouble(152); } set { ((IBusinessObject)this).Set(152, value); } }
		/// <summary>Zielerreichung % Vorgaenger</summary>
		public Double RevTargPerfPYP { get { return this.GetPercent(153); } set { ((IBusinessObject)this).Set(153, value); } }
		/// <summary>Zielerreichung absolut</summary>
		public Double RevTargPerfAbs2 { get { return ((IBusinessObject)this).GetDouble(154); } set { ((IBusinessObject)this).Set(154, value); } }

		/// <summary>Frei frei frei N</summary>
		public Double FreeN1 { get { return ((IBusinessObject)this).GetDouble(155); } set { ((IBusinessObject)this).Set(155, value); } }
		/// <summary>Frei frei frei N</summary>
		public Double FreeN2 { get { return ((IBusinessObject)this).GetDouble(156); } set { ((IBusinessObject)this).Set(156, value); } }
		/// <summary>Frei frei frei N</summary>
		public Double FreeN3 { get { return ((IBusinessObject)this).GetDouble(157); } set { ((IBusinessObject)this).Set(157, value); } }
		/// <summary>Frei frei frei N</summary>
		public Double FreeN4 { get { return ((IBusinessObject)this).GetDouble(158); } set { ((IBusinessObject)this).Set(158, value); } }
		/// <summary>Frei frei frei N</summary>
		public Double FreeN5 { get { return ((IBusinessObject)this).GetDouble(159); } set { ((IBusinessObject)this).Set(159, value); } }
		/// <summary>Frei frei frei K</summary>
		public String FreeK1 { get { return Get(160); } set { Set(160, value); } }
		/// <summary>Frei frei frei K</summary>
		public String FreeK2 { get { return Get(161); } set { Set(161, value); } }
		/// <summary>Frei frei frei K</summary>
		public String FreeK3 { get { return Get(162); } set { Set(162, value); } }
		/// <summary>Frei frei frei C</summary>
		public String FreeC1 { get { return Get(163); } set { Set(163, value); } }
		/// <summary>Frei frei frei C</summary>
		public String FreeC2 { get { return Get(164); } set { Set(164, value); } }
		/// <summary>Frei frei frei C</summary>
		public String FreeC3 { get { return Get(165); } set { Set(165, value); } }
		/// <summary>Frei frei frei D</summary>
		public DateTime FreeD1 { get { return this.GetDate(166); } set { ((IBusinessObject)this).Set(166, value); } }
		/// <summary>Frei frei frei D</summary>
		public DateTime FreeD2 { get { return this.GetDate(167); } set { ((IBusinessObject)this).Set(167, value); } }
		/// <summary>Frei frei frei D</summary>
		public DateTime FreeD3 { get { return this.GetDate(168); } set { ((IBusinessObject)this).Set(168, value); } }
		/// <summary>Frei frei frei L</summary>
		public Boolean FreeL1 { get { return this.GetBoolean(169); } set { ((IBusinessObject)this).Set(169, value); } }
		/// <summary>Frei frei frei L</summary>
		public Boolean FreeL2 { get { return this.GetBoolean(170); } set { ((IBusinessObject)this).Set(170, value); } }
		/// <summary>Frei frei frei L</summary>
		public Boolean FreeL3 { get { return this.GetBoolean(171); } set { ((IBusinessObject)this).Set(171, value); } }
		/// <summary>Neu angelegt am</summary>
		public DateTime New { get { return this.GetDate(4010); } set { ((IBusinessObject)this).Set(4010, value); } }
		/// <summary>Geändert am</summary>
		public DateTime Upd { get { return this.GetDate(4011); } set { ((IBusinessObject)this).Set(4011, value); } }

		/// <summary>Gelöschter Auftrag</summary>
		public Boolean DelCd { get { return this.GetBoolean(4013); } set { ((IBusinessObject)this).Set(4013, value); } }
		/// <summary>Kennzeichen Erlöse</summary>
		public Int16 Astnr { get { return this.GetInt16(4012); } set { ((IBusinessObject)this).Set(4012, value); } }
		/// <summary>Kalkulationswert in Fremdwährung</summary>
		public Boolean CmCd { get { return this.GetBoolean(4014); } set { ((IBusinessObject)this).Set(4014, value); } }
		/// <summary>Währung</summary>
		public String Currency { get { return Get(4005); } set { Set(4005, value); } }
		/// <summary>Company-Gruppe</summary>
		public Int16 CoGrp { get { return this.GetInt16(RevenueStatisticsFieldIds.CoGrp); } set { ((IBusinessObject)this).Set(RevenueStatisticsFieldIds.CoGrp, value); } }
		/// <summary>Company-Nummer</summary>
		public Int32 CoNo { get { return this.GetInt32(RevenueStatisticsFieldIds.CoNo); } set { ((IBusinessObject)this).Set(RevenueStatisticsFieldIds.CoNo, value); } }
		/// <summary>RepGruppe ID</summary>
		public Int32 RepGrpID { get { return this.GetInt32(RevenueStatisticsFieldIds.RepGrpID); } set { ((IBusinessObject)this).Set(RevenueStatisticsFieldIds.RepGrpID, value); } }
		/// <summary>Kürzel Vertriebsmitarbeiter</summary>
		public String Rep { get { return Get(RevenueStatisticsFieldIds.Rep); } set { Set(RevenueStatisticsFieldIds.Rep, value); } }
		/// <summary>RepGruppe</summary>
		public String RepGrp { get { return Get(RevenueStatisticsFieldIds.RepGrp); } set { Set(RevenueStatisticsFieldIds.RepGrp, value); } }
		/// <summary>Uhrzeit angelegt</summary>
		public TimeSpan NewTime { get { return this.GetTime(4015); } set { ((IBusinessObject)this).Set(4015, value); } }
		/// <summary>Uhrzeit geändert</summary>
		public TimeSpan UpdTime { get { return this.GetTime(4016); } set { ((IBusinessObject)this).Set(4016, value); } }

		#endregion Properties
	}
}
