using System;
using System.CodeDom.Compiler;
using System.Reflection;
using update.Lib.Contracts;
using System.Xml.Serialization;



namespace update.Crm.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("VF", Vertical = VerticalType.Material)]
	[FieldIdsAttribute("VF", Vertical = VerticalType.MaterialNoStock)]
	public static class SalesSectorCoFieldIds
	{
        
		public const Int32 CoGrp = 0;
		public const Int32 CoNo = 1;
		public const Int32 SalesOrg = 2;
		public const Int32 SalesChannel = 3;
		public const Int32 Branch = 4;
		public const Int32 StatNo = 5;
		public const Int32 SeqNo = 6;
		public const Int32 Area = 7;
		public const Int32 DelivCond1 = 9;
		public const Int32 DelivCond2 = 10;
		public const Int32 PartialDeliv = 12;
		public const Int32 DispatchCondition = 13;
		public const Int32 Currency = 4005;
		public const Int32 SalesRepID = 15;
		public const Int32 SalesSectorCoName = 16;
		public const Int32 Document1 = 17;
		public const Int32 Document2 = 18;
		public const Int32 MatchupStatus = 19;
		public const Int32 MatchupDate = 20;
		public const Int32 MatchupTime = 21;
		public const Int32 MatchupMode = 22;
		public const Int32 Text = 23;
		public const Int32 FreeK1 = 24;
		public const Int32 FreeK2 = 25;
		public const Int32 FreeK3 = 26;
		public const Int32 FreeK4 = 27;
		public const Int32 FreeK5 = 28;
		public const Int32 FreeC1 = 29;
		public const Int32 FreeC2 = 30;
		public const Int32 FreeC3 = 31;
		public const Int32 FreeC4 = 32;
		public const Int32 FreeC5 = 33;
		public const Int32 FreeN1 = 34;
		public const Int32 FreeN2 = 35;
		public const Int32 FreeN3 = 36;
		public const Int32 FreeN4 = 37;
		public const Int32 FreeN5 = 38;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 SalesRepGrpID = 44;
		public const Int32 SalesRep = 45;
		public const Int32 SalesRepGrp = 46;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("VP", Vertical = VerticalType.Material)]
	[FieldIdsAttribute("VE", Vertical = VerticalType.MaterialNoStock)]
	public static class SalesSectorCoPartnerFieldIds
	{
        
		public const Int32 CoGrp = 0;
		public const Int32 CoNo = 1;
		public const Int32 SalesOrg = 2;
		public const Int32 SalesChannel = 3;
		public const Int32 Branch = 4;
		public const Int32 PartnerRole = 5;
		public const Int32 PartCoGrp = 6;
		public const Int32 PartCoNo = 7;
		public const Int32 PartPeGr = 8;
		public const Int32 PartPeNo = 9;
		public const Int32 StatNo = 10;
		public const Int32 SeqNo = 11;
		public const Int32 CompExtSystem = 12;
		public const Int32 CompExtKey = 13;
		public const Int32 PersExtSystem = 14;
		public const Int32 PersExtKey = 15;
		public const Int32 Company = 16;
		public const Int32 Country = 17;
		public const Int32 ZipCode = 18;
		public const Int32 City = 19;
		public const Int32 Street = 20;
		public const Int32 CountryCode = 21;
		public const Int32 AreaCode = 22;
		public const Int32 TelComp = 23;
		public const Int32 Sex = 24;
		public const Int32 Title = 26;
		public const Int32 LastName = 27;
		public const Int32 FirstName = 28;
		public const Int32 TelPers = 29;
		public const Int32 MatchupStatus = 30;
		public const Int32 MatchupDate = 31;
		public const Int32 MatchupTime = 32;
		public const Int32 MatchupMode = 33;
		public const Int32 FreeK1 = 34;
		public const Int32 FreeK2 = 35;
		public const Int32 FreeK3 = 36;
		public const Int32 FreeK4 = 37;
		public const Int32 FreeK5 = 38;
		public const Int32 FreeC1 = 39;
		public const Int32 FreeC2 = 40;
		public const Int32 FreeC3 = 41;
		public const Int32 FreeC4 = 42;
		public const Int32 FreeC5 = 43;
		public const Int32 FreeN1 = 44;
		public const Int32 FreeN2 = 45;
		public const Int32 FreeN3 = 46;
		public const Int32 FreeN4 = 47;
		public const Int32 FreeN5 = 48;
		public const Int32 FreeD1 = 49;
		public const Int32 FreeD2 = 50;
		public const Int32 FreeD3 = 51;
		public const Int32 FreeD4 = 52;
		public const Int32 FreeD5 = 53;
		public const Int32 FreeL1 = 54;
		public const Int32 FreeL2 = 55;
		public const Int32 FreeL3 = 56;
		public const Int32 FreeL4 = 57;
		public const Int32 FreeL5 = 58;
		public const Int32 FreeDec1 = 59;
		public const Int32 FreeDec2 = 60;
		public const Int32 FreeDec3 = 61;
		public const Int32 FreeDec4 = 62;
		public const Int32 FreeDec5 = 63;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("VB", Vertical = VerticalType.Material)]
	[FieldIdsAttribute("VB", Vertical = VerticalType.MaterialNoStock)]
	public static class SalesSectorFieldIds
	{
        
		public const Int32 StatNo = 0;
		public const Int32 SeqNo = 1;
		public const Int32 SalesOrg = 2;
		public const Int32 SalesChannel = 3;
		public const Int32 Branch = 4;
		public const Int32 SalesChannelCo = 5;
		public const Int32 BranchCo = 6;
		public const Int32 SalesChannelPrice = 7;
		public const Int32 BranchPrice = 8;
		public const Int32 SalesSectorName = 9;
		public const Int32 Document1 = 10;
		public const Int32 Document2 = 11;
		public const Int32 MatchupStatus = 12;
		public const Int32 MatchupDate = 13;
		public const Int32 MatchupTime = 14;
		public const Int32 MatchupMode = 15;
		public const Int32 Text = 16;
		public const Int32 FreeK1 = 17;
		public const Int32 FreeK2 = 18;
		public const Int32 FreeK3 = 19;
		public const Int32 FreeK4 = 20;
		public const Int32 FreeK5 = 21;
		public const Int32 FreeC1 = 22;
		public const Int32 FreeC2 = 23;
		public const Int32 FreeC3 = 24;
		public const Int32 FreeC4 = 25;
		public const Int32 FreeC5 = 26;
		public const Int32 FreeN1 = 27;
		public const Int32 FreeN2 = 28;
		public const Int32 FreeN3 = 29;
		public const Int32 FreeN4 = 30;
		public const Int32 FreeN5 = 31;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("VA", Vertical = VerticalType.Material)]
	[FieldIdsAttribute("VA", Vertical = VerticalType.MaterialNoStock)]
	public static class SalesSectorItemFieldIds
	{
        
		public const Int32 ItemNo = 0;
		public const Int32 SalesOrg = 1;
		public const Int32 SalesChannel = 2;
		public const Int32 StatNo = 3;
		public const Int32 SeqNo = 4;
		public const Int32 ItemName = 5;
		public const Int32 DiscountIndicator = 6;
		public const Int32 MaterialStatusBl = 7;
		public const Int32 MaterialStatusDate = 8;
		public const Int32 MinOrderQuantity = 9;
		public const Int32 MinDeliveryQuantity = 10;
		public const Int32 MaxDeliveryQuantity = 11;
		public const Int32 MinOrderQuantity2 = 12;
		public const Int32 DeliveryUnit = 13;
		public const Int32 DeliveryUnitUOM = 14;
		public const Int32 SalesUnit = 15;
		public const Int32 ItemCategoryGroup = 16;
		public const Int32 DeliveringPlant = 17;
		public const Int32 PricingReferenceItem = 21;
		public const Int32 MaterialPricingGroup = 22;
		public const Int32 AccountGroup = 23;
		public const Int32 ListingProcedureStore = 24;
		public const Int32 ListingProcedureDistrCentre = 25;
		public const Int32 ListingActive = 26;
		public const Int32 MatchupStatus = 27;
		public const Int32 MatchupDate = 28;
		public const Int32 MatchupTime = 29;
		public const Int32 MatchupMode = 30;
		public const Int32 Text = 31;
		public const Int32 FreeK1 = 32;
		public const Int32 FreeK2 = 33;
		public const Int32 FreeK3 = 34;
		public const Int32 FreeK4 = 35;
		public const Int32 FreeK5 = 36;
		public const Int32 FreeC1 = 37;
		public const Int32 FreeC2 = 38;
		public const Int32 FreeC3 = 39;
		public const Int32 FreeC4 = 40;
		public const Int32 FreeC5 = 41;
		public const Int32 FreeN1 = 42;
		public const Int32 FreeN2 = 43;
		public const Int32 FreeN3 = 44;
		public const Int32 FreeN4 = 45;
		public const Int32 FreeN5 = 46;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("SD", Vertical = VerticalType.Material)]
	[FieldIdsAttribute("SD", Vertical = VerticalType.Sales)]
	public static class SalesTerritoryManagementFieldIds
	{
        
		public const Int32 StatNo = 0;
		public const Int32 SeqNo = 1;
		public const Int32 Country = 2;
		public const Int32 ZipCodeFrom = 3;
		public const Int32 ZipCodeTo = 4;
		public const Int32 Area = 5;
		public const Int32 ValidFrom = 8;
		public const Int32 ValidTo = 9;
		public const Int32 ValidForCompanies = 10;
		public const Int32 ValidForPersons = 11;
		public const Int32 ManagementFunction = 13;
		public const Int32 RepID = 14;
		public const Int32 CoGrp = 15;
		public const Int32 CoNo = 16;
		public const Int32 PeGrp = 17;
		public const Int32 PeNo = 18;
		public const Int32 MainContactPerson = 22;
		public const Int32 TenantNo = 4003;
		public const Int32 Company = 25;
		public const Int32 Person = 26;
		public const Int32 Rep = 27;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 ValidForHumans = 34;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

	[FieldIdsAttribute("EG")]
	public static class SegmentContactsFieldIds
	{
        
		public const Int32 Email = 8;
		public const Int32 Trashed = 9;
		public const Int32 Matched = 10;
		public const Int32 SegmentId = 11;
		public const Int32 TargetGroupLink = 17;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("S1")]
	public static class Selection1FieldIds
	{
        
		public const Int32 Marked = 0;
		public const Int32 Manual = 1;
		public const Int32 CoGrp = 2;
		public const Int32 CoNo = 3;
		public const Int32 PeGrp = 4;
		public const Int32 PeNo = 5;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("S2")]
	public static class Selection2FieldIds
	{
        
		public const Int32 CurrentSelection = 0;
		public const Int32 BaseSelection = 1;
		public const Int32 Records = 2;
		public const Int32 EntireDatabase = 3;
		public const Int32 Selection = 4;
		public const Int32 Replace = 5;
		public const Int32 Extend = 6;
		public const Int32 Countonly = 7;
		public const Int32 CountStat = 8;
		public const Int32 Companiesonly = 9;
		public const Int32 IsNew = 10;
		public const Int32 Current = 11;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("SL")]
	public static class SelectionFieldIds
	{
        
		public const Int32 Marked = 0;
		public const Int32 Manual = 1;
		public const Int32 CoGrp = 2;
		public const Int32 CoNo = 3;
		public const Int32 PeGrp = 4;
		public const Int32 PeNo = 5;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("T2")]
	public static class SessiontrackingFieldIds
	{
        
		public const Int32 StatNo = 0;
		public const Int32 Username = 1;
		public const Int32 Module = 2;
		public const Int32 Date = 3;
		public const Int32 Timemsec = 4;
		public const Int32 Logoutdate = 5;
		public const Int32 Logouttimemsec = 6;
		public const Int32 Logindurationmsec = 7;
		public const Int32 Nokeyboardhits = 8;
		public const Int32 Nomouseclicks = 9;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 Time = 15;
		public const Int32 Logouttime = 16;
		public const Int32 Loginduration = 17;
		public const Int32 WinUserName = 18;
		public const Int32 WinComputerName = 19;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("SI")]
	public static class SkillFieldIds
	{
        
		public const Int32 RepID = 0;
		public const Int32 StatNo = 1;
		public const Int32 SeqNo = 2;
		public const Int32 ProblemGroup = 8;
		public const Int32 Problem = 9;
		public const Int32 Sector = 10;
		public const Int32 Language = 14;
		public const Int32 Comment = 15;
		public const Int32 LinkType = 4006;
		public const Int32 LinkStatNo = 4007;
		public const Int32 LinkSeqNo = 4008;
		public const Int32 Link = 19;
		public const Int32 Rep = 20;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("SE")]
	public static class SocialMessageFieldIds
	{
        
		public const Int32 PeGrp = 0;
		public const Int32 PeNo = 1;
		public const Int32 StatNo = 2;
		public const Int32 SeqNo = 3;
		public const Int32 TwistStatNo = 4;
		public const Int32 TwistSeqNo = 5;
		public const Int32 SocialProfileStatNo = 6;
		public const Int32 SocialProfileSeqNo = 7;
		public const Int32 Guid = 8;
		public const Int32 Author = 9;
		public const Int32 TopicExtId = 10;
		public const Int32 Topic = 11;
		public const Int32 SourceExtId = 12;
		public const Int32 Source = 13;
		public const Int32 SiteExtId = 14;
		public const Int32 Site = 15;
		public const Int32 Title = 16;
		public const Int32 Content = 17;
		public const Int32 Url = 18;
		public const Int32 CreatedOn = 19;
		public const Int32 CreatedAt = 20;
		public const Int32 Type = 21;
		public const Int32 GuidMsg = 22;
		public const Int32 ReadStatus = 23;
		public const Int32 Sentiment = 24;
		public const Int32 Relevance = 25;
		public const Int32 ContentType = 26;
		public const Int32 Spam = 27;
		public const Int32 TenantNo = 4003;
		public const Int32 Person = 29;
		public const Int32 Twist = 30;
		public const Int32 SocialProfile = 31;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 AllowReply = 37;
		public const Int32 AllowPrivateMsg = 38;
		public const Int32 MessageExtId = 39;
		public const Int32 AuthorExtId = 40;
		public const Int32 IsOutbound = 41;
		public const Int32 CoGrp = 42;
		public const Int32 CoNo = 43;
		public const Int32 Company = 44;
		public const Int32 SourceUserId = 45;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("SC")]
	public static class SocialProfileFieldIds
	{
        
		public const Int32 PeGrp = 0;
		public const Int32 PeNo = 1;
		public const Int32 StatNo = 2;
		public const Int32 SeqNo = 3;
		public const Int32 SourceExtId = 4;
		public const Int32 Source = 5;
		public const Int32 Author = 6;
		public const Int32 OptInStatus = 7;
		public const Int32 TenantNo = 4003;
		public const Int32 Person = 9;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 AuthorExtId = 15;
		public const Int32 CoGrp = 16;
		public const Int32 CoNo = 17;
		public const Int32 Company = 18;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("T0")]
	public static class StationconfigurationFieldIds
	{
        
		public const Int32 StatNo = 0;
		public const Int32 Requestsystemlock = 1;
		public const Int32 Text = 2;
		public const Int32 Systemlockdate = 3;
		public const Int32 Systemlockstart = 4;
		public const Int32 Systemlockend = 5;
		public const Int32 Datemessage = 6;
		public const Int32 Dailysystemlock = 7;
		public const Int32 SystemlockMonday = 8;
		public const Int32 SystemlockTuesday = 9;
		public const Int32 SystemlockWednesday = 10;
		public const Int32 SystemlockThursday = 11;
		public const Int32 SystemlockFriday = 12;
		public const Int32 SystemlockSaturday = 13;
		public const Int32 SystemlockSunday = 14;
		public const Int32 Dailysystemlockfrom = 15;
		public const Int32 Dailysystemlockto = 16;
		public const Int32 Dailymessage = 17;
		public const Int32 Sessiontracking = 18;
		public const Int32 Processtracking = 19;
		public const Int32 SessiontrackingWeb = 20;
		public const Int32 ProcesstrackingWeb = 21;
		public const Int32 WindowsTrace = 22;
		public const Int32 WebTrace = 23;
		public const Int32 Catrefreshfrq = 24;
		public const Int32 Formatrefreshfrq = 25;
		public const Int32 Stationtrackingfrq = 26;
		public const Int32 Usertrackingfrq = 27;
		public const Int32 UsertrackingfrqWeb = 28;
		public const Int32 Lastsystemcheck = 29;
		public const Int32 Domain = 30;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 FrqPWUpdateindays = 36;
		public const Int32 MinimumPWLength = 37;
		public const Int32 PWmustcontaindigits = 38;
		public const Int32 PWmustcontainletters = 39;
		public const Int32 PWmustnotcontainusername = 40;
		public const Int32 CompanyName = 41;
		public const Int32 Maxnooffailedloginattempts = 42;
		public const Int32 TrackingLoginAttempts = 43;
		public const Int32 ExponentialBlocking = 44;
		public const Int32 MaxBlocking = 45;
		public const Int32 IPBlocking = 46;
		public const Int32 PasswordsRemembered = 47;
		public const Int32 PasswordMustContainUpperAndLowerCase = 48;
		public const Int32 UsePasswordBlacklist = 49;
		public const Int32 PasswordCycleLength = 50;
		public const Int32 ComputeRepRef = 51;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("AS")]
	public static class StationsFieldIds
	{
        
		public const Int32 StatNo = 0;
		public const Int32 Directory = 1;
		public const Int32 MainOffice = 2;
		public const Int32 AutCatService = 3;
		public const Int32 SUPeNo = 4;
		public const Int32 AccessRight = 5;
		public const Int32 StatName = 6;
		public const Int32 Country = 7;
		public const Int32 ZipCode = 8;
		public const Int32 City = 9;
		public const Int32 Street = 10;
		public const Int32 CountryCode = 11;
		public const Int32 AreaCode = 12;
		public const Int32 Tel1 = 13;
		public const Int32 Tel2 = 14;
		public const Int32 Fax = 15;
		public const Int32 LockFrom = 16;
		public const Int32 LockTo = 17;
		public const Int32 ComMon = 18;
		public const Int32 ComTue = 19;
		public const Int32 ComWed = 20;
		public const Int32 ComThu = 21;
		public const Int32 ComFri = 22;
		public const Int32 ComSat = 23;
		public const Int32 ComSun = 24;
		public const Int32 MonTime1 = 25;
		public const Int32 MonTime2 = 26;
		public const Int32 MonTime3 = 27;
		public const Int32 MonTime4 = 28;
		public const Int32 TueTime1 = 29;
		public const Int32 TueTime2 = 30;
		public const Int32 TueTime3 = 31;
		public const Int32 TueTime4 = 32;
		public const Int32 WedTime1 = 33;
		public const Int32 WedTime2 = 34;
		public const Int32 WedTime3 = 35;
		public const Int32 WedTime4 = 36;
		public const Int32 ThuTime1 = 37;
		public const Int32 ThuTime2 = 38;
		public const Int32 ThuTime3 = 39;
		public const Int32 ThuTime4 = 40;
		public const Int32 FriTime1 = 41;
		public const Int32 FriTime2 = 42;
		public const Int32 FriTime3 = 43;
		public const Int32 FriTime4 = 44;
		public const Int32 SatTime1 = 45;
		public const Int32 SatTime2 = 46;
		public const Int32 SatTime3 = 47;
		public const Int32 SatTime4 = 48;
		public const Int32 SunTime1 = 49;
		public const Int32 SunTime2 = 50;
		public const Int32 SunTime3 = 51;
		public const Int32 SunTime4 = 52;
		public const Int32 SetDate = 53;
		public const Int32 SetTime = 54;
		public const Int32 LastOutputDate = 55;
		public const Int32 LastOutputTime = 56;
		public const Int32 LastOutputOK = 57;
		public const Int32 LastOutputDuration = 58;
		public const Int32 LastInputDate = 59;
		public const Int32 LastInputTime = 60;
		public const Int32 LastInputOK = 61;
		public const Int32 LastInputDuration = 62;
		public const Int32 ExtCatServiceID = 63;
		public const Int32 ExtCatServiceDate = 64;
		public const Int32 ExtCatServiceTime = 65;
		public const Int32 InCatServiceID = 66;
		public const Int32 InCatServiceDate = 67;
		public const Int32 InCatServiceTime = 68;
		public const Int32 CreateDelFile = 69;
		public const Int32 AutomaticDelete = 70;
		public const Int32 DeleteCycleinDays = 71;
		public const Int32 LastDeleteafterCycle = 72;
		public const Int32 TypeofStation = 73;
		public const Int32 DeleteRecordsonOutput = 74;
		public const Int32 GenerateDelFileonOutput = 75;
		public const Int32 GenerateDelFileonOutputDistribute = 76;
		public const Int32 DeleteRecordsonInput = 77;
		public const Int32 GenerateDelFileonInput = 78;
		public const Int32 GenerateDelFileonInputDistribute = 79;
		public const Int32 CheckDestinationofInputFile = 80;
		public const Int32 ExtLanguage = 81;
		public const Int32 SyncCycleDays = 82;
		public const Int32 SyncDate = 83;
		public const Int32 PassiveSyncStation = 84;
		public const Int32 PassiveSyncDate = 85;
		public const Int32 Email = 86;
		public const Int32 FileOKupto = 87;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 CoGrp = 93;
		public const Int32 FromNo = 94;
		public const Int32 ToNo = 95;
		public const Int32 CpyNo = 96;
		public const Int32 PeGrp = 97;
		public const Int32 FromNo2 = 98;
		public const Int32 ToNo2 = 99;
		public const Int32 Desktop = 100;
		public const Int32 TenantNo = 4003;
		public const Int32 TenantName = 102;
		public const Int32 ComInID = 103;
		public const Int32 ComOutID = 104;
		public const Int32 TelephoneStandardProfile = 105;
		public const Int32 TelephoneProfiles = 106;
		public const Int32 Timezone = 107;
		public const Int32 Version = 108;
		public const Int32 RepID = 109;
		public const Int32 RepGrpID = 110;
		public const Int32 Rep = 111;
		public const Int32 RepGrp = 112;
		public const Int32 OfflineStatNoFrom = 113;
		public const Int32 OfflineStatNoTo = 114;
		public const Int32 Website = 115;
		public const Int32 Type = 116;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("TM", Vertical = VerticalType.Material)]
	[FieldIdsAttribute("TM", Vertical = VerticalType.MaterialNoStock)]
	public static class StatisticPopFieldIds
	{
        
		public const Int32 Year = 0;
		public const Int32 Month = 1;
		public const Int32 Unit = 6;
		public const Int32 ItemNo = 7;
		public const Int32 RepID = 9;
		public const Int32 Area = 10;
		public const Int32 TM0QtyCol = 11;
		public const Int32 TM1QtyCol = 12;
		public const Int32 TM2QtyCol = 13;
		public const Int32 TM3QtyCol = 14;
		public const Int32 TM4QtyCol = 15;
		public const Int32 TM5QtyCol = 16;
		public const Int32 TM6QtyCol = 17;
		public const Int32 TM7QtyCol = 18;
		public const Int32 TM8QtyCol = 19;
		public const Int32 TM1QtyRow = 20;
		public const Int32 TM2QtyRow = 21;
		public const Int32 TM3QtyRow = 22;
		public const Int32 TM4QtyRow = 23;
		public const Int32 TM5QtyRow = 24;
		public const Int32 TM6QtyRow = 25;
		public const Int32 TM7QtyRow = 26;
		public const Int32 TM8QtyRow = 27;
		public const Int32 TM9QtyRow = 28;
		public const Int32 TM10QtyRow = 29;
		public const Int32 TM11QtyRow = 30;
		public const Int32 TM12QtyRow = 31;
		public const Int32 Total = 32;
		public const Int32 Plan = 33;
		public const Int32 TargPerfComp = 34;
		public const Int32 TM1QtyDate = 35;
		public const Int32 TM2QtyDate = 36;
		public const Int32 TM3QtyDate = 37;
		public const Int32 TM4QtyDate = 38;
		public const Int32 TM5QtyDate = 39;
		public const Int32 TM6QtyDate = 40;
		public const Int32 TM7QtyDate = 41;
		public const Int32 TM8QtyDate = 42;
		public const Int32 TM9QtyDate = 43;
		public const Int32 TM10QtyDate = 44;
		public const Int32 TM11QtyDate = 45;
		public const Int32 TM12QtyDate = 46;
		public const Int32 PrevQtyDate = 47;
		public const Int32 TM1QtyCurr = 48;
		public const Int32 TM2QtyCurr = 49;
		public const Int32 TM3QtyCurr = 50;
		public const Int32 TM4QtyCurr = 51;
		public const Int32 TM5QtyCurr = 52;
		public const Int32 TM6QtyCurr = 53;
		public const Int32 TM7QtyCurr = 54;
		public const Int32 TM8QtyCurr = 55;
		public const Int32 TM9QtyCurr = 56;
		public const Int32 TM10QtyCurr = 57;
		public const Int32 TM11QtyCurr = 58;
		public const Int32 TM12QtyCurr = 59;
		public const Int32 TotQtyCurr = 60;
		public const Int32 TM1QtyPY = 61;
		public const Int32 TM2QtyPY = 62;
		public const Int32 TM3QtyPY = 63;
		public const Int32 TM4QtyPY = 64;
		public const Int32 TM5QtyPY = 65;
		public const Int32 TM6QtyPY = 66;
		public const Int32 TM7QtyPY = 67;
		public const Int32 TM8QtyPY = 68;
		public const Int32 TM9QtyPY = 69;
		public const Int32 TM10QtyPY = 70;
		public const Int32 TM11QtyPY = 71;
		public const Int32 TM12QtyPY = 72;
		public const Int32 TotQtyPY = 73;
		public const Int32 TM1QtyDevP = 74;
		public const Int32 TM2QtyDevP = 75;
		public const Int32 TM3QtyDevP = 76;
		public const Int32 TM4QtyDevP = 77;
		public const Int32 TM5QtyDevP = 78;
		public const Int32 TM6QtyDevP = 79;
		public const Int32 TM7QtyDevP = 80;
		public const Int32 TM8QtyDevP = 81;
		public const Int32 TM9QtyDevP = 82;
		public const Int32 TM10QtyDevP = 83;
		public const Int32 TM11QtyDevP = 84;
		public const Int32 TM12QtyDevP = 85;
		public const Int32 TotQtyDevP = 86;
		public const Int32 TM1QtyDevAbs = 87;
		public const Int32 TM2QtyDevAbs = 88;
		public const Int32 TM3QtyDevAbs = 89;
		public const Int32 TM4QtyDevAbs = 90;
		public const Int32 TM5QtyDevAbs = 91;
		public const Int32 TM6QtyDevAbs = 92;
		public const Int32 TM7QtyDevAbs = 93;
		public const Int32 TM8QtyDevAbs = 94;
		public const Int32 TM9QtyDevAbs = 95;
		public const Int32 TM10QtyDevAbs = 96;
		public const Int32 TM11QtyDevAbs = 97;
		public const Int32 TM12QtyDevAbs = 98;
		public const Int32 TotQtyDevAbs = 99;
		public const Int32 TM1QtyCurrCum = 100;
		public const Int32 TM2QtyCurrCum = 101;
		public const Int32 TM3QtyCurrCum = 102;
		public const Int32 TM4QtyCurrCum = 103;
		public const Int32 TM5QtyCurrCum = 104;
		public const Int32 TM6QtyCurrCum = 105;
		public const Int32 TM7QtyCurrCum = 106;
		public const Int32 TM8QtyCurrCum = 107;
		public const Int32 TM9QtyCurrCum = 108;
		public const Int32 TM10QtyCurrCum = 109;
		public const Int32 TM11QtyCurrCum = 110;
		public const Int32 TM12QtyCurrCum = 111;
		public const Int32 TM1QtyPYCum = 112;
		public const Int32 TM2QtyPYCum = 113;
		public const Int32 TM3QtyPYCum = 114;
		public const Int32 TM4QtyPYCum = 115;
		public const Int32 TM5QtyPYCum = 116;
		public const Int32 TM6QtyPYCum = 117;
		public const Int32 TM7QtyPYCum = 118;
		public const Int32 TM8QtyPYCum = 119;
		public const Int32 TM9QtyPYCum = 120;
		public const Int32 TM10QtyPYCum = 121;
		public const Int32 TM11QtyPYCum = 122;
		public const Int32 TM12QtyPYCum = 123;
		public const Int32 TM1QtyDevCumP = 124;
		public const Int32 TM2QtyDevCumP = 125;
		public const Int32 TM3QtyDevCumP = 126;
		public const Int32 TM4QtyDevCumP = 127;
		public const Int32 TM5QtyDevCumP = 128;
		public const Int32 TM6QtyDevCumP = 129;
		public const Int32 TM7QtyDevCumP = 130;
		public const Int32 TM8QtyDevCumP = 131;
		public const Int32 TM9QtyDevCumP = 132;
		public const Int32 TM10QtyDevCumP = 133;
		public const Int32 TM11QtyDevCumP = 134;
		public const Int32 TM12QtyDevCumP = 135;
		public const Int32 TM1QtyDevCumAbs = 136;
		public const Int32 TM2QtyDevCumAbs = 137;
		public const Int32 TM3QtyDevCumAbs = 138;
		public const Int32 TM4QtyDevCumAbs = 139;
		public const Int32 TM5QtyDevCumAbs = 140;
		public const Int32 TM6QtyDevCumAbs = 141;
		public const Int32 TM7QtyDevCumAbs = 142;
		public const Int32 TM8QtyDevCumAbs = 143;
		public const Int32 TM9QtyDevCumAbs = 144;
		public const Int32 TM10QtyDevCumAbs = 145;
		public const Int32 TM11QtyDevCumAbs = 146;
		public const Int32 TM12QtyDevCumAbs = 147;
		public const Int32 QtyPlanDat = 148;
		public const Int32 QtyPlanCurr = 149;
		public const Int32 QtyPlanPY = 150;
		public const Int32 QtyTargPerfP = 151;
		public const Int32 QtyTargPerfAbs = 152;
		public const Int32 QtyTargPYP = 153;
		public const Int32 QtyTargPYAbs = 154;
		public const Int32 FreeN1 = 155;
		public const Int32 FreeN2 = 156;
		public const Int32 FreeN3 = 157;
		public const Int32 FreeN4 = 158;
		public const Int32 FreeN5 = 159;
		public const Int32 FreeK1 = 160;
		public const Int32 FreeK2 = 161;
		public const Int32 FreeK3 = 162;
		public const Int32 FreeC1 = 163;
		public const Int32 FreeC2 = 164;
		public const Int32 FreeC3 = 165;
		public const Int32 FreeD1 = 166;
		public const Int32 FreeD2 = 167;
		public const Int32 FreeD3 = 168;
		public const Int32 FreeL1 = 169;
		public const Int32 FreeL2 = 170;
		public const Int32 FreeL3 = 171;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public static Int32 CoGrp;
		public static Int32 CoNo;
		public static Int32 RepGrpID;
		public static Int32 Rep;
		public static Int32 RepGrp;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("BD")]
	public static class StockCalculationFieldIds
	{
        
		public const Int32 StVType = 0;
		public const Int32 QtyFactor = 1;
		public const Int32 New = 4010;
		public const Int32 Upd = 4011;
		public const Int32 DelCd = 4013;
		public const Int32 Astnr = 4012;
		public const Int32 CmCd = 4014;
		public const Int32 TenantNo = 4003;
		public const Int32 NewTime = 4015;
		public const Int32 UpdTime = 4016;
	}

}
