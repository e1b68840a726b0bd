namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("ZA")]
    public static class AdditionalAddressFieldIds
    {
        public const Int32 CoGrp                  = 0;
        public const Int32 CoNo                   = 1;
        public const Int32 PeGrp                  = 2;
        public const Int32 PeNo                   = 3;
        public const Int32 AddressType            = 4;
        public const Int32 CompanyName            = 5;
        public const Int32 Country                = 6;
        public const Int32 ZipCode                = 7;
        public const Int32 Postcode               = 8;
        public const Int32 City                   = 9;
        public const Int32 Borough                = 10;
        public const Int32 Street                 = 11;
        public const Int32 PCBox                  = 12;
        public const Int32 POBox                  = 13;
        public const Int32 CountryCode            = 14;
        public const Int32 AreaCode               = 15;
        public const Int32 Tel                    = 16;
        public const Int32 Fax                    = 17;
        public const Int32 Email                  = 18;
        public const Int32 Division               = 19;
        public const Int32 LastName               = 20;
        public const Int32 FirstName              = 21;
        public const Int32 Tel2                   = 22;
        public const Int32 StatNo                 = 23;
        public const Int32 SeqNo                  = 24;
        public const Int32 ExtSystem              = 25;
        public const Int32 ExtKey                 = 26;
        public const Int32 TenantNo               = 4003;
        public const Int32 FreeK1                 = 28;
        public const Int32 FreeK2                 = 29;
        public const Int32 FreeK3                 = 30;
        public const Int32 FreeK4                 = 31;
        public const Int32 FreeK5                 = 32;
        public const Int32 FreeC1                 = 33;
        public const Int32 FreeC2                 = 34;
        public const Int32 FreeC3                 = 35;
        public const Int32 FreeC4                 = 36;
        public const Int32 FreeC5                 = 37;
        public const Int32 FreeC6                 = 38;
        public const Int32 FreeC7                 = 39;
        public const Int32 FreeC8                 = 40;
        public const Int32 FreeC9                 = 41;
        public const Int32 FreeC10                = 42;
        public const Int32 FreeN1                 = 43;
        public const Int32 FreeN2                 = 44;
        public const Int32 FreeN3                 = 45;
        public const Int32 FreeN4                 = 46;
        public const Int32 FreeN5                 = 47;
        public const Int32 FreeD1                 = 48;
        public const Int32 FreeD2                 = 49;
        public const Int32 FreeD3                 = 50;
        public const Int32 FreeD4                 = 51;
        public const Int32 FreeD5                 = 52;
        public const Int32 FreeL1                 = 53;
        public const Int32 FreeL2                 = 54;
        public const Int32 FreeL3                 = 55;
        public const Int32 FreeL4                 = 56;
        public const Int32 FreeL5                 = 57;
        public const Int32 FreeDec1               = 58;
        public const Int32 FreeDec2               = 59;
        public const Int32 FreeDec3               = 60;
        public const Int32 FreeDec4               = 61;
        public const Int32 FreeDec5               = 62;
        public const Int32 FreeP1                 = 63;
        public const Int32 FreeP2                 = 64;
        public const Int32 FreeP3                 = 65;
        public const Int32 FreeP4                 = 66;
        public const Int32 FreeP5                 = 67;
        public static Int32 Company;
        public static Int32 Person;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public static Int32 Latitude;
        public static Int32 Longitude;
        public static Int32 GeoCoordPrecision;
        public static Int32 GeoCoordLastUpdated;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
    }
}
