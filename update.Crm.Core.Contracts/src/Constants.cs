namespace update.Crm.Core.Contracts
{
    /// <summary>The field ids of the rep info area, as update.Crm's RepUserFieldIds names them.</summary>
    public static class RepFields
    {
        public const int RepId = 0;
        public const int Name = 3;
        public const int Type = 68;
        public const int Inactive = 69;
        public const int Internal = 103;
        public const int SuperiorId = 72;
        public const int DeputeId = 73;
        public const int OrgGroupId = 2;
        public const int Tenant = 4003;
        public const int LeaderId = 71;
        public const int IndividualWorkingTime = 105;
        public const int Calendar = 120;
        public const int MofromAm = 29;
        public const int MotoAm = 30;
        public const int MofromPm = 31;
        public const int MotoPm = 32;
        public const int TufromAm = 33;
        public const int TutoAm = 34;
        public const int TufromPm = 35;
        public const int TutoPm = 36;
        public const int WefromAm = 37;
        public const int WetoAm = 38;
        public const int WefromPm = 39;
        public const int WetoPm = 40;
        public const int ThfromAm = 41;
        public const int ThtoAm = 42;
        public const int ThfromPm = 43;
        public const int ThtoPm = 44;
        public const int FrfromAm = 45;
        public const int FrtoAm = 46;
        public const int FrfromPm = 47;
        public const int FrtoPm = 48;
        public const int SafromAm = 49;
        public const int SatoAm = 50;
        public const int SafromPm = 51;
        public const int SatoPm = 52;
        public const int SufromAm = 53;
        public const int SutoAm = 54;
        public const int SufromPm = 55;
        public const int SutoPm = 56;
    }

    /// <summary>The flags of a data model link, by the names the link schema uses.</summary>
    public static class LinkFlags
    {
        public const DataModelLinkFlags Obsolete = DataModelLinkFlags.Obsolete;
        public const DataModelLinkFlags UseDefaultLink = DataModelLinkFlags.UseDefaultLink;
    }

    /// <summary>The flags of a data model link, by the names the schema provider uses.</summary>
    public static class LinkSchemaFlags
    {
        public const DataModelLinkFlags None = DataModelLinkFlags.None;
        public const DataModelLinkFlags Deprecated = DataModelLinkFlags.Deprecated;
        public const DataModelLinkFlags IsSemanticMetaModel = DataModelLinkFlags.IsSemanticMetaModel;
    }

    /// <summary>The reasons of a <see cref="ConditionalRight"/>.</summary>
    public static class ConditionalRightReason
    {
        public const AccessType None = AccessType.None;
    }

    /// <summary>Key types by the names the synchronization uses.</summary>
    public static class KeyTypes
    {
        public const KeyTypesMask RecordId = KeyTypesMask.RecId;
    }
}

namespace update.Crm.Core.Contracts
{
    /// <summary>Key types by the names the schema uses.</summary>
    public static class KeyType
    {
        public const KeyTypesMask Primary = KeyTypesMask.Primary;
        public const KeyTypesMask Unique = KeyTypesMask.Unique;
    }

    /// <summary>The flags of a data model link, by the names the web client uses.</summary>
    public static class InfoAreaLinkFlags
    {
        public const DataModelLinkFlags HideInUI = DataModelLinkFlags.HideInUI;
        public const DataModelLinkFlags NotSuitable = DataModelLinkFlags.NotSuitable;
    }

    /// <summary>Time format flags by the names the type converter uses.</summary>
    public static class TimeFormatFlags
    {
        public const TimeFormatFlagsType Hour24 = TimeFormatFlagsType.Hour24;
    }

    /// <summary>Date format flags by the names the type converter uses.</summary>
    public static class DateFormatFlags
    {
        public const DateFormatFlagsType YearFourDigit = DateFormatFlagsType.YearFourDigit;
    }

    /// <summary>Info area cursor flags by the names the result set reader uses.</summary>
    public static class CrmCursorFlags
    {
        public const InfoAreaCursorFlags Query_Volatile = InfoAreaCursorFlags.Query_Volatile;
    }
}

namespace update.Crm.Core.Contracts
{
    using update.Lib.Contracts;

    /// <summary>Key field types by the names the schema uses.</summary>
    public static class KeyFieldType
    {
        public const KeyFieldTypesMask Phonetic = KeyFieldTypesMask.Phonetic;
    }

    /// <summary>Language codes of the engine.</summary>
    public static class Language
    {
        /// <summary>No language code: the language is given by its number.</summary>
        public const LanguageCode None = LanguageCode.Invalid;
    }
}
