/*
 * Stations gives typed access to one record of info area "AS": each property reads or writes a
 * single numbered field through the base class accessors. The accessor is picked by the property's
 * type: Get for strings, and GetInt16, GetInt32, GetBoolean, GetDate or GetTime for the rest, each
 * paired with a matching Set. The constructors all end in a base constructor with an info area
 * service, which is either resolved from the code "AS" or passed in. They differ only in what is
 * handed over with it: nothing, a defaults name, a record id, or an existing business object.
 * Field numbers run 0 to 116 in the main block, with a separate group at 4003 and 4010 to 4016.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// The "AS" code here and the "AS" passed to GetInfoAreaService in the constructors must stay
    /// identical, since every field number below is read against that info area's layout.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [BusinessObject("AS")]
    public class Stations : BusinessObjectBase
    {
		
		#region construction
        /// <summary>
        /// Resolves the info area service without a service locator, so it relies on whatever
        /// BusinessObjectTools can reach on its own; the base receives the service alone.
        /// </summary>
        public Stations() : base(BusinessObjectTools.GetInfoAreaService("AS"))
        {
        }

        /// <summary>
        /// The (string)null cast picks the defaultsName overload below instead of the RecordId one,
        /// so this instance starts with no defaults name rather than being tied to a record.
        /// </summary>
        public Stations(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "AS"), (string)null)
        {
        }

        /// <summary>
        /// Same resolution through the locator as above, but the record id is forwarded so the base
        /// works with that existing record instead of a fresh one.
        /// </summary>
        public Stations(IServiceLocator services, RecordId recordId) :this(BusinessObjectTools.GetInfoAreaService(services, "AS"), recordId)
	    {
	    }

        /// <summary>
        /// The defaults name is optional and null when omitted; the locator-based constructor that
        /// takes no record id funnels into this one.
        /// </summary>
        public Stations(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
	    {
	    }

        public Stations(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
	    {
	    }

        /// <summary>
        /// Wraps an already existing business object; how its data is shared or taken over is left
        /// entirely to the base constructor.
        /// </summary>
        public Stations(IBusinessObject bo) : base(bo)
        {
		}

		/// <summary>
		/// Produces a blank instance of the same type on the same InfoArea, with no defaults name.
		/// </summary>
		public override IBusinessObject CreateInstance()
        {
	        // Only InfoArea is passed on, so no field values of the current record reach the new
	        // instance.
	        return new Stations(InfoArea, (string)null);
        }
		#endregion construction


		#region properties
        /// <summary>
        /// Field 0 is read as a 16-bit integer; changing the property type means switching both
        /// GetInt16 and the Set overload together, or reads and writes would disagree on type.
        /// </summary>
        public System.Int16 StatNo
        {
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
        }
        /// <summary>
        /// String fields use the plain Get and Set pair, written without "this." but calling the
        /// same inherited members.
        /// </summary>
        public string Directory
        {
			get { return Get(1); }
			set { Set(1, value); }
        }
        public bool MainOffice
        {
			get { return this.GetBoolean(2); }
			set { this.Set(2, value); }
        }
        public bool AutCatService
        {
			get { return this.GetBoolean(3); }
			set { this.Set(3, value); }
        }
        /// <summary>
        /// Field 4 is a 32-bit integer, unlike the 16-bit StatNo in field 0, so values above 32767
        /// only fit here.
        /// </summary>
        public System.Int32 SUPeNo
        {
			get { return this.GetInt32(4); }
			set { this.Set(4, value); }
        }
        public string AccessRight
        {
			get { return Get(5); }
			set { Set(5, value); }
        }
        public string StatName
        {
			get { return Get(6); }
			set { Set(6, value); }
        }
        public string Country
        {
			get { return Get(7); }
			set { Set(7, value); }
        }
        public string ZipCode
        {
			get { return Get(8); }
			set { Set(8, value); }
        }
        public string City
        {
			get { return Get(9); }
			set { Set(9, value); }
        }
        public string Street
        {
			get { return Get(10); }
			set { Set(10, value); }
        }
        public string CountryCode
        {
			get { return Get(11); }
			set { Set(11, value); }
        }
        public string AreaCode
        {
			get { return Get(12); }
			set { Set(12, value); }
        }
        public string Tel1
        {
			get { return Get(13); }
			set { Set(13, value); }
        }
        public string Tel2
        {
			get { return Get(14); }
			set { Set(14, value); }
        }
        public string Fax
        {
			get { return Get(15); }
			set { Set(15, value); }
        }
        /// <summary>
        /// LockFrom and LockTo are consecutive date fields 16 and 17; the code keeps no rule that
        /// one precedes the other.
        /// </summary>
        public System.DateTime LockFrom
        {
			get { return this.GetDate(16); }
			set { this.Set(16, value); }
        }
        public System.DateTime LockTo
        {
			get { return this.GetDate(17); }
			set { this.Set(17, value); }
        }
        /// <summary>
        /// Fields 18 to 24 are seven boolean flags in Monday-to-Sunday order, matching the order of
        /// the time slot blocks that follow.
        /// </summary>
        public bool ComMon
        {
			get { return this.GetBoolean(18); }
			set { this.Set(18, value); }
        }
        public bool ComTue
        {
			get { return this.GetBoolean(19); }
			set { this.Set(19, value); }
        }
        public bool ComWed
        {
			get { return this.GetBoolean(20); }
			set { this.Set(20, value); }
        }
        public bool ComThu
        {
			get { return this.GetBoolean(21); }
			set { this.Set(21, value); }
        }
        public bool ComFri
        {
			get { return this.GetBoolean(22); }
			set { this.Set(22, value); }
        }
        public bool ComSat
        {
			get { return this.GetBoolean(23); }
			set { this.Set(23, value); }
        }
        public bool ComSun
        {
			get { return this.GetBoolean(24); }
			set { this.Set(24, value); }
        }
        /// <summary>
        /// Each day has four time slots starting at field 25, so day d (Monday = 0) slot k sits at
        /// 25 + 4d + (k - 1); Wednesday slot 3 gives 25 + 8 + 2 = 35, and Sunday slot 4 gives 25 +
        /// 24 + 3 = 52. The attribute carries the hyphenated name, which a C# identifier cannot
        /// spell.
        /// </summary>
        [BusinessObjectField("Mon-Time1")]
        public System.TimeSpan MonTime1
        {
			get { return this.GetTime(25); }
			set { this.Set(25, value); }
        }
        [BusinessObjectField("Mon-Time2")]
        public System.TimeSpan MonTime2
        {
			get { return this.GetTime(26); }
			set { this.Set(26, value); }
        }
        [BusinessObjectField("Mon-Time3")]
        public System.TimeSpan MonTime3
        {
			get { return this.GetTime(27); }
			set { this.Set(27, value); }
        }
        [BusinessObjectField("Mon-Time4")]
        public System.TimeSpan MonTime4
        {
			get { return this.GetTime(28); }
			set { this.Set(28, value); }
        }
        [BusinessObjectField("Tue-Time1")]
        public System.TimeSpan TueTime1
        {
			get { return this.GetTime(29); }
			set { this.Set(29, value); }
        }
        [BusinessObjectField("Tue-Time2")]
        public System.TimeSpan TueTime2
        {
			get { return this.GetTime(30); }
			set { this.Set(30, value); }
        }
        [BusinessObjectField("Tue-Time3")]
        public System.TimeSpan TueTime3
        {
			get { return this.GetTime(31); }
			set { this.Set(31, value); }
        }
        [BusinessObjectField("Tue-Time4")]
        public System.TimeSpan TueTime4
        {
			get { return this.GetTime(32); }
			set { this.Set(32, value); }
        }
        [BusinessObjectField("Wed-Time1")]
        public System.TimeSpan WedTime1
        {
			get { return this.GetTime(33); }
			set { this.Set(33, value); }
        }
        [BusinessObjectField("Wed-Time2")]
        public System.TimeSpan WedTime2
        {
			get { return this.GetTime(34); }
			set { this.Set(34, value); }
        }
        [BusinessObjectField("Wed-Time3")]
        public System.TimeSpan WedTime3
        {
			get { return this.GetTime(35); }
			set { this.Set(35, value); }
        }
        [BusinessObjectField("Wed-Time4")]
        public System.TimeSpan WedTime4
        {
			get { return this.GetTime(36); }
			set { this.Set(36, value); }
        }
        [BusinessObjectField("Thu-Time1")]
        public System.TimeSpan ThuTime1
        {
			get { return this.GetTime(37); }
			set { this.Set(37, value); }
        }
        [BusinessObjectField("Thu-Time2")]
        public System.TimeSpan ThuTime2
        {
			get { return this.GetTime(38); }
			set { this.Set(38, value); }
        }
        [BusinessObjectField("Thu-Time3")]
        public System.TimeSpan ThuTime3
        {
			get { return this.GetTime(39); }
			set { this.Set(39, value); }
        }
        [BusinessObjectField("Thu-Time4")]
        public System.TimeSpan ThuTime4
        {
			get { return this.GetTime(40); }
			set { this.Set(40, value); }
        }
        [BusinessObjectField("Fri-Time1")]
        public System.TimeSpan FriTime1
        {
			get { return this.GetTime(41); }
			set { this.Set(41, value); }
        }
        [BusinessObjectField("Fri-Time2")]
        public System.TimeSpan FriTime2
        {
			get { return this.GetTime(42); }
			set { this.Set(42, value); }
        }
        [BusinessObjectField("Fri-Time3")]
        public System.TimeSpan FriTime3
        {
			get { return this.GetTime(43); }
			set { this.Set(43, value); }
        }
        [BusinessObjectField("Fri-Time4")]
        public System.TimeSpan FriTime4
        {
			get { return this.GetTime(44); }
			set { this.Set(44, value); }
        }
        [BusinessObjectField("Sat-Time1")]
        public System.TimeSpan SatTime1
        {
			get { return this.GetTime(45); }
			set { this.Set(45, value); }
        }
        [BusinessObjectField("Sat-Time2")]
        public System.TimeSpan SatTime2
        {
			get { return this.GetTime(46); }
			set { this.Set(46, value); }
        }
        [BusinessObjectField("Sat-Time3")]
        public System.TimeSpan SatTime3
        {
			get { return this.GetTime(47); }
			set { this.Set(47, value); }
        }
        [BusinessObjectField("Sat-Time4")]
        public System.TimeSpan SatTime4
        {
			get { return this.GetTime(48); }
			set { this.Set(48, value); }
        }
        [BusinessObjectField("Sun-Time1")]
        public System.TimeSpan SunTime1
        {
			get { return this.GetTime(49); }
			set { this.Set(49, value); }
        }
        [BusinessObjectField("Sun-Time2")]
        public System.TimeSpan SunTime2
        {
			get { return this.GetTime(50); }
			set { this.Set(50, value); }
        }
        [BusinessObjectField("Sun-Time3")]
        public System.TimeSpan SunTime3
        {
			get { return this.GetTime(51); }
			set { this.Set(51, value); }
        }
        [BusinessObjectField("Sun-Time4")]
        public System.TimeSpan SunTime4
        {
			get { return this.GetTime(52); }
			set { this.Set(52, value); }
        }
        /// <summary>
        /// Date and time are stored in separate fields (53 and 54), so a full point in time needs
        /// both properties read together.
        /// </summary>
        public System.DateTime SetDate
        {
			get { return this.GetDate(53); }
			set { this.Set(53, value); }
        }
        public System.TimeSpan SetTime
        {
			get { return this.GetTime(54); }
			set { this.Set(54, value); }
        }
        /// <summary>
        /// Fields 55 to 58 form a date, time, OK flag and duration group; the LastInput group at 59
        /// to 62 repeats the same layout four fields later, e.g. LastOutputOK 57 and LastInputOK
        /// 61.
        /// </summary>
        public System.DateTime LastOutputDate
        {
			get { return this.GetDate(55); }
			set { this.Set(55, value); }
        }
        public System.TimeSpan LastOutputTime
        {
			get { return this.GetTime(56); }
			set { this.Set(56, value); }
        }
        public bool LastOutputOK
        {
			get { return this.GetBoolean(57); }
			set { this.Set(57, value); }
        }
        public System.Int32 LastOutputDuration
        {
			get { return this.GetInt32(58); }
			set { this.Set(58, value); }
        }
        public System.DateTime LastInputDate
        {
			get { return this.GetDate(59); }
			set { this.Set(59, value); }
        }
        public System.TimeSpan LastInputTime
        {
			get { return this.GetTime(60); }
			set { this.Set(60, value); }
        }
        public bool LastInputOK
        {
			get { return this.GetBoolean(61); }
			set { this.Set(61, value); }
        }
        public System.Int32 LastInputDuration
        {
			get { return this.GetInt32(62); }
			set { this.Set(62, value); }
        }
        /// <summary>
        /// ID, date and time triple in fields 63 to 65; the InCatService triple at 66 to 68 follows
        /// the identical pattern.
        /// </summary>
        public System.Int32 ExtCatServiceID
        {
			get { return this.GetInt32(63); }
			set { this.Set(63, value); }
        }
        public System.DateTime ExtCatServiceDate
        {
			get { return this.GetDate(64); }
			set { this.Set(64, value); }
        }
        public System.TimeSpan ExtCatServiceTime
        {
			get { return this.GetTime(65); }
			set { this.Set(65, value); }
        }
        public System.Int32 InCatServiceID
        {
			get { return this.GetInt32(66); }
			set { this.Set(66, value); }
        }
        public System.DateTime InCatServiceDate
        {
			get { return this.GetDate(67); }
			set { this.Set(67, value); }
        }
        public System.TimeSpan InCatServiceTime
        {
			get { return this.GetTime(68); }
			set { this.Set(68, value); }
        }
        /// <summary>
        /// Two boolean flags at 69 and 70, followed by a 16-bit day count at 71 and a date at 72
        /// that share the Delete naming.
        /// </summary>
        public bool CreateDelFile
        {
			get { return this.GetBoolean(69); }
			set { this.Set(69, value); }
        }
        public bool AutomaticDelete
        {
			get { return this.GetBoolean(70); }
			set { this.Set(70, value); }
        }
        /// <summary>
        /// Stored as Int16, so the setter accepts at most 32767.
        /// </summary>
        public System.Int16 DeleteCycleinDays
        {
			get { return this.GetInt16(71); }
			set { this.Set(71, value); }
        }
        public System.DateTime LastDeleteafterCycle
        {
			get { return this.GetDate(72); }
			set { this.Set(72, value); }
        }
        public string TypeofStation
        {
			get { return Get(73); }
			set { Set(73, value); }
        }
        /// <summary>
        /// Fields 74 to 76 are the output flags and 77 to 79 the input flags in the same order, so
        /// each input flag sits three numbers after its output counterpart.
        /// </summary>
        public bool DeleteRecordsonOutput
        {
			get { return this.GetBoolean(74); }
			set { this.Set(74, value); }
        }
        public bool GenerateDelFileonOutput
        {
			get { return this.GetBoolean(75); }
			set { this.Set(75, value); }
        }
        public bool GenerateDelFileonOutputDistribute
        {
			get { return this.GetBoolean(76); }
			set { this.Set(76, value); }
        }
        public bool DeleteRecordsonInput
        {
			get { return this.GetBoolean(77); }
			set { this.Set(77, value); }
        }
        public bool GenerateDelFileonInput
        {
			get { return this.GetBoolean(78); }
			set { this.Set(78, value); }
        }
        public bool GenerateDelFileonInputDistribute
        {
			get { return this.GetBoolean(79); }
			set { this.Set(79, value); }
        }
        /// <summary>
        /// A boolean flag at field 80, placed just after the input group.
        /// </summary>
        public bool CheckDestinationofInputFile
        {
			get { return this.GetBoolean(80); }
			set { this.Set(80, value); }
        }
        public string ExtLanguage
        {
			get { return Get(81); }
			set { Set(81, value); }
        }
        /// <summary>
        /// SyncCycleDays is 16-bit like DeleteCycleinDays; SyncDate follows at 83.
        /// </summary>
        public System.Int16 SyncCycleDays
        {
			get { return this.GetInt16(82); }
			set { this.Set(82, value); }
        }
        public System.DateTime SyncDate
        {
			get { return this.GetDate(83); }
			set { this.Set(83, value); }
        }
        /// <summary>
        /// A 16-bit value at 84, the same type StatNo uses in field 0, paired with the date at 85.
        /// </summary>
        public System.Int16 PassiveSyncStation
        {
			get { return this.GetInt16(84); }
			set { this.Set(84, value); }
        }
        public System.DateTime PassiveSyncDate
        {
			get { return this.GetDate(85); }
			set { this.Set(85, value); }
        }
        /// <summary>
        /// The attribute keeps the field name "E-mail", whose hyphen the property name drops.
        /// </summary>
        [BusinessObjectField("E-mail")]
        public string Email
        {
			get { return Get(86); }
			set { Set(86, value); }
        }
        public System.DateTime FileOKupto
        {
			get { return this.GetDate(87); }
			set { this.Set(87, value); }
        }
        /// <summary>
        /// New is numbered in the 4000 block rather than the main sequence; its time part lives
        /// separately in NewTime at 4015.
        /// </summary>
        public System.DateTime New
        {
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
        }
        /// <summary>
        /// Upd pairs with UpdTime at 4016 in the same way that New pairs with NewTime.
        /// </summary>
        public System.DateTime Upd
        {
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
        }
        public bool DelCd
        {
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
        }
        /// <summary>
        /// Astnr uses 4012 although it is listed after DelCd at 4013; lookups go by number alone,
        /// so property order in the file does not matter.
        /// </summary>
        public System.Int16 Astnr
        {
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
        }
        public bool CmCd
        {
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
        }
        /// <summary>
        /// Fields 93 to 96 hold a group string, two bounds and a number; fields 97 to 99 repeat the
        /// group-and-bounds shape, and the "2" suffix keeps those property names distinct.
        /// </summary>
        public string CoGrp
        {
			get { return Get(93); }
			set { Set(93, value); }
        }
        public System.Int32 FromNo
        {
			get { return this.GetInt32(94); }
			set { this.Set(94, value); }
        }
        public System.Int32 ToNo
        {
			get { return this.GetInt32(95); }
			set { this.Set(95, value); }
        }
        public System.Int32 CpyNo
        {
			get { return this.GetInt32(96); }
			set { this.Set(96, value); }
        }
        public string PeGrp
        {
			get { return Get(97); }
			set { Set(97, value); }
        }
        public System.Int32 FromNo2
        {
			get { return this.GetInt32(98); }
			set { this.Set(98, value); }
        }
        public System.Int32 ToNo2
        {
			get { return this.GetInt32(99); }
			set { this.Set(99, value); }
        }
        public string Desktop
        {
			get { return Get(100); }
			set { Set(100, value); }
        }
        /// <summary>
        /// TenantNo is read from field 4003 while TenantName comes from 102, so the pair is not
        /// stored side by side.
        /// </summary>
        public System.Int32 TenantNo
        {
			get { return this.GetInt32(4003); }
			set { this.Set(4003, value); }
        }
        public string TenantName
        {
			get { return Get(102); }
			set { Set(102, value); }
        }
        /// <summary>
        /// ComInID and ComOutID are adjacent 32-bit fields 103 and 104.
        /// </summary>
        public System.Int32 ComInID
        {
			get { return this.GetInt32(103); }
			set { this.Set(103, value); }
        }
        public System.Int32 ComOutID
        {
			get { return this.GetInt32(104); }
			set { this.Set(104, value); }
        }
        public string TelephoneStandardProfile
        {
			get { return Get(105); }
			set { Set(105, value); }
        }
        public string TelephoneProfiles
        {
			get { return Get(106); }
			set { Set(106, value); }
        }
        /// <summary>
        /// Timezone is a 16-bit integer field; no conversion happens here.
        /// </summary>
        public System.Int16 Timezone
        {
			get { return this.GetInt16(107); }
			set { this.Set(107, value); }
        }
        public string Version
        {
			get { return Get(108); }
			set { Set(108, value); }
        }
        /// <summary>
        /// The two ID fields 109 and 110 are followed by the string fields Rep and RepGrp at 111
        /// and 112.
        /// </summary>
        public System.Int32 RepID
        {
			get { return this.GetInt32(109); }
			set { this.Set(109, value); }
        }
        public System.Int32 RepGrpID
        {
			get { return this.GetInt32(110); }
			set { this.Set(110, value); }
        }
        public string Rep
        {
			get { return Get(111); }
			set { Set(111, value); }
        }
        public string RepGrp
        {
			get { return Get(112); }
			set { Set(112, value); }
        }
        /// <summary>
        /// Both bounds are Int16, the same type as StatNo in field 0, so they can be compared with
        /// it without conversion.
        /// </summary>
        public System.Int16 OfflineStatNoFrom
        {
			get { return this.GetInt16(113); }
			set { this.Set(113, value); }
        }
        public System.Int16 OfflineStatNoTo
        {
			get { return this.GetInt16(114); }
			set { this.Set(114, value); }
        }
        public string Website
        {
			get { return Get(115); }
			set { Set(115, value); }
        }
        /// <summary>
        /// The attribute records the field name "Type"; the property carries a trailing underscore
        /// instead of that plain name.
        /// </summary>
        [BusinessObjectField("Type")]
        public string Type_
        {
			get { return Get(116); }
			set { Set(116, value); }
        }
        /// <summary>
        /// NewTime and UpdTime supply the time halves for New and Upd, again in the 4000 block.
        /// </summary>
        public System.TimeSpan NewTime
        {
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
        }
        public System.TimeSpan UpdTime
        {
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
        }
		#endregion properties
    }
}
