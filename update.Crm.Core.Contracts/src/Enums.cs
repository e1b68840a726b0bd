/*
 * Declares the enumerations shared by the core contracts: field data types, bit sets for rights
 * and cursor options, link and relation kinds, format scopes, error codes, log severities and
 * numeric field indexes for several record kinds. Enums marked [Flags] are bit sets combined with
 * | and tested with &, while the others name one value at a time. Many enums give one value
 * several names, so comparisons and switch statements treat those aliases as a single value.
 * Several bit sets reuse member names with different bits, so a value cannot be moved between two
 * of these enums by casting its number.
 */
namespace update.Crm.Core.Contracts
{
    using System;

    /// <summary>
    /// The core's field types. Each value is the character code of the type's letter (the code writes and reads
    /// a data type as that one character); the other names of a type share its value.
    /// </summary>
    public enum FieldDataType
    {
        /// <summary>
        /// None is 0, the default of any FieldDataType that was never set. Every other base value
        /// is a character code, for example Char = 'C' = 67 and Text = 'M' = 77.
        /// </summary>
        None = 0,
        Char = 'C',
        Text = 'M',
        Short = 'S',
        Long = 'L',
        Float = 'F',
        /// <summary>
        /// Double takes Float's value 'F' (70), so FieldDataType.Double == FieldDataType.Float is
        /// true. A switch cannot list both as separate cases, and ToString on that value may return
        /// either name.
        /// </summary>
        Double = Float,
        Date = 'D',
        Time = 'T',
        Boolean = 'B',
        Catalog = 'K',
        FixedCatalog = 'X',
        Binary = 'Y',
        Decimal = Float,
        DateTime = Date,
        Timestamp = Date,
        Int = Long,
        Integer = Long,
        LongInteger = Long,
        ShortInteger = Short,
        Int16 = Short,
        Int32 = Long,
        Int64 = Long,
        BigInteger = Long,
        Number = Float,
        /// <summary>
        /// Numeric maps to Long while Number maps to Float, so similar-sounding names can land on
        /// different base codes.
        /// </summary>
        Numeric = Long,
        Real = Float,
        Bool = Boolean,
        Checkbox = Boolean,
        String = Char,
        Alpha = Char,
        AlphaNumeric = Char,
        Character = Char,
        VarChar = Char,
        Word = Text,
        LongString = Char,
        LargeText = Text,
        MemoText = Text,
        Notice = Text,
        /// <summary>
        /// NonLocalizedString maps to Catalog, not Char, so a string-like name does not always
        /// share the Char code.
        /// </summary>
        NonLocalizedString = Catalog,
        Html = Text,
        Email = Text,
        Phone = Char,
        /// <summary>
        /// Password, Bitmask, Duration, ObjectReference, TradingPartner and Other each bring a
        /// letter of their own instead of reusing an existing code.
        /// </summary>
        Password = 'P',
        Id = Short,
        AutoIncrement = Long,
        Counter = Short,
        RemarkId = Text,
        ABC = Catalog,
        Bitmask = 'I',
        Currency = Float,
        Duration = 'U',
        DateTimeSpan = Duration,
        SystemChangedDate = Date,
        CatalogMultiple = FixedCatalog,
        CatalogOneWay = FixedCatalog,
        CatalogValue = Catalog,
        VariableCatalog = Catalog,
        VarCat = Catalog,
        FixCat = FixedCatalog,
        MixedCatalog = FixedCatalog,
        NumericCatalog = FixedCatalog,
        StringCatalog = Catalog,
        DynamicMultiCatalog = FixedCatalog,
        DynamicMultiRef = FixedCatalog,
        EnumData = FixedCatalog,
        Selection = Catalog,
        Link = Long,
        ObjectReference = 'O',
        ValueRef = Short,
        ResponsibilityRef = Long,
        Rep = Long,
        RepList = Char,
        TradingPartner = 'V',
        SubTableLabel = Catalog,
        BLOB = Binary,
        Blob = Binary,
        BinaryObject = Binary,
        SmallBlob = Binary,
        ImageOrBinary = Binary,
        File = Binary,
        PhysicalFile = Binary,
        SoundFile = Binary,
        Other = 'Z',
    }

    [Flags]
    public enum RightsFlags
    {
        /// <summary>
        /// None and RightNone are both 0, the empty set of rights.
        /// </summary>
        None = 0,
        RightNone = None,
        View = 0x1,
        // The read right that the schema builds from the core's rights is the View bit (0x1) that its readers test.
        Read = View,
        RightRead = Read,
        AllowRead = Read,
        ReadAccess = Read,
        /// <summary>
        /// No member uses 0x2, so the bits jump from View (0x1) to New (0x4).
        /// </summary>
        New = 0x4,
        RightCreate = New,
        AllowNew = New,
        Update = 0x8,
        Change = Update,
        AllowChange = Update,
        Delete = 0x10,
        AllowDelete = Delete,
        NewCatalog = 0x20,
        DisableUpdates = 0x40,
        CreateRestricted = 0x80,
        ReadRestricted = 0x100,
        UpdateRestricted = 0x200,
        DeleteRestricted = 0x400,
        HasConditionalView = 0x800,
        HasConditionalUpdate = 0x1000,
        ConditionalRead = 0x2000,
        ConditionalNew = 0x4000,
        ConditionalUpdate = 0x8000,
        ConditionalDelete = 0x10000,
        HideInFilterAndQuery = 0x20000,
        ReadOnlyInfoArea = 0x40000,
        /// <summary>
        /// RightWhen is another name for Update (0x8), not a bit of its own.
        /// </summary>
        RightWhen = Update,
        RightSubselect = 0x100000,
        Private = 0x200000,
        Traverse = 0x400000,
        /// <summary>
        /// Use is the View bit again, so testing for Use and testing for View are the same check.
        /// </summary>
        Use = View,
        /// <summary>
        /// Write is a combined value: New | Update | Delete = 0x4 | 0x8 | 0x10 = 0x1C.
        /// HasFlag(Write) is true only when all three bits are set.
        /// </summary>
        Write = New | Update | Delete,
    }

    /// <summary>
    /// The enum is backed by long because members from WriteMode (0x100000000) upward do not fit in
    /// 32 bits. Casting a combined value to int drops them: WriteMode | IgnoreRights = 0x100000001
    /// becomes 0x1.
    /// </summary>
    [Flags]
    public enum CursorFlags : long
    {
        None = 0,
        IgnoreRights = 0x1,
        Translation_UID = 0x2,
        Translation_Code = 0x4,
        ReadRecordCheckViewRights = 0x8,
        ValidationEnabled = 0x10,
        ExclusiveLockDisabled = 0x20,
        RelevanceLockEnabled = 0x40,
        ReadDeletedRecords = 0x80,
        /// <summary>
        /// IncludeDeletedRecords is the same bit as ReadDeletedRecords (0x80).
        /// </summary>
        IncludeDeletedRecords = ReadDeletedRecords,
        CountOnly = 0x100,
        NoCatalogs = 0x200,
        NoCatalogExpansion = 0x400,
        Operation_Update = 0x800,
        Creation_CatalogValues = 0x1000,
        AllowOverwriteLockedRecord = 0x2000,
        AllowOverwriteProhibitedRecord = 0x4000,
        DataEventsDisabled = 0x8000,
        RightsCheckDisabled = 0x10000,
        TranslatedCatalogId = 0x20000,
        CreateSelection = 0x40000,
        OneToMany = 0x80000,
        ReturnConstantValues = 0x100000,
        ReturnIntermediateValues = 0x200000,
        ReturnSpecifiedFieldRights = 0x400000,
        EvaluateRights = 0x800000,
        WriteSearchAccess = 0x1000000,
        TextValues = 0x2000000,
        Keys = 0x4000000,
        InitiateTrigger = 0x8000000,
        TreatCatalogValuesAsUnencoded = 0x10000000,
        TreatCatalogValuesAsMatchunique = 0x20000000,
        BlobInfo = 0x40000000,
        /// <summary>
        /// ExtendedCatalogs is bit 31, which an int-based enum could hold only as a negative
        /// number; in this long-based enum it stays positive.
        /// </summary>
        ExtendedCatalogs = 0x80000000,
        WriteMode = 0x100000000,
        /// <summary>
        /// ForWrite is another name for the WriteMode bit.
        /// </summary>
        ForWrite = WriteMode,
        IsNewReplicationRead = 0x200000000,
        RetainInlineAttachments = 0x400000000,
        UpdateCalculations = 0x800000000,
        ConvertCatalogValuesToText = 0x1000000000,
        ConvertCatalogValuesToTextOnBeforeTrigger = 0x2000000000,
        LeanRequest = 0x4000000000,
        IncludeAllFieldRights = 0x8000000000,
        IncludeRemarks = 0x10000000000,
        IncludeWebDocuments = 0x20000000000,
        SkipRemarks = 0x40000000000,
        ExpandBlankCatalogValues = 0x80000000000,
    }

    /// <summary>
    /// This is a second bit set kept apart from CursorFlags, with its bits starting again at 0x1.
    /// It declares no None, so the empty value 0 has no name.
    /// </summary>
    [Flags]
    public enum CursorFlags2
    {
        ProtocolEnabled = 0x1,
        FieldUIDMode = 0x2,
        FieldMode_AllowPasswordUpdate = 0x4,
        DisableAllowFirstCreatedByBackwardCompatibility = 0x8,
        UserLanguageInfoAreaCache = 0x10,
        DataQueryCache = 0x20,
        MetaDataQueryCache = 0x40,
        UnmaskedRights = 0x80,
    }

    /// <summary>
    /// Several names here repeat from CursorFlags with other bits. ReadDeletedRecords is 0x800 here
    /// but 0x80 there, CreateSelection is 0x8000 against 0x40000, and OneToMany is 0x4000 against
    /// 0x80000, so the two sets are matched by name, not by value.
    /// </summary>
    [Flags]
    public enum InfoAreaCursorFlags
    {
        None = 0,
        Query_Volatile = 0x1,
        VirtualInfoArea = 0x2,
        NotExisting = 0x4,
        BacklinkOnly = 0x8,
        LogicalJoin = 0x10,
        UseDisjunctionLinkFieldSweetSpot = 0x20,
        OutputActivityAttendees = 0x40,
        OutputActivityActorsAsAttendees = 0x80,
        IgnoreRights = 0x100,
        AllowEmptyFilterStatement = 0x200,
        IgnoreX4Rights = 0x400,
        ReadDeletedRecords = 0x800,
        ReadOnlyAdvanced = 0x1000,
        PipelineLink = 0x2000,
        OneToMany = 0x4000,
        CreateSelection = 0x8000,
        AssociationNoEmptyRows = 0x10000,
    }

    /// <summary>
    /// A further info-area bit set in its own enum, again starting at 0x1 with None as 0.
    /// </summary>
    [Flags]
    public enum InfoAreaCursorFlags2
    {
        None = 0,
        IsForReadOnly = 0x1,
        IsForReadDynamic = 0x2,
        OutputContactItemProperties = 0x4,
    }

    /// <summary>
    /// Not a flag set: the four values 0 to 3 exclude each other, and Forward is the default 0.
    /// </summary>
    public enum CursorReadDirection
    {
        Forward = 0,
        InclusiveBackward = 1,
        FixedFieldValues = 2,
        RepetitionAllowed = 3,
    }

    /// <summary>
    /// Sort options combine as bits; for example, CatalogCode | IgnoreValue = 0x9.
    /// </summary>
    [Flags]
    public enum SortFieldFlags
    {
        None = 0,
        CatalogCode = 0x1,
        TwoStepCatalog = 0x2,
        CaseInsensitve = 0x4,
        IgnoreValue = 0x8,
    }

    /// <summary>
    /// Plain sequential values from 0 to 26 with Unknown as the default; they are not meant to be
    /// combined.
    /// </summary>
    public enum ApplicationType
    {
        Unknown = 0,
        Terminal = 1,
        Web = 2,
        Mobile = 3,
        Touch = 4,
        CrmSpa = 5,
        Pad = 6,
        Phone = 7,
        Tablet = 8,
        IPhone = 9,
        WebMobile = 10,
        Crm = 11,
        Win = 12,
        Windows = 13,
        Inventory = 14,
        File = 15,
        Help = 16,
        DialogsEditor = 17,
        TeleMarketing = 18,
        WebRoot = 19,
        Reception = 20,
        Dashboard = 21,
        Webtrack = 22,
        Diary = 23,
        InfoAreaName = 24,
        BusinessProject = 25,
        PageName = 26,
    }

    /// <summary>
    /// Not flags: each value names one link type, and None is the default 0.
    /// </summary>
    public enum InfoAreaLinkType
    {
        None = 0,
        ToOne = 1,
        ToMany = 2,
        ParentChild = 3,
        Generic = 4,
        LocalToLocal = 5,
        Mapped = 6,
        NToOne = 7,
        OneToN = 8,
        ZeroToN = 9,
        ToSelf = 10,
        ToNM = 11,
        AllowUnassigned = 12,
        ManyToOne = 13,
        Join = 14,
        Parent = 15,
        ParentReference = 16,
        Standard = 17,
        ChildInfoArea = 18,
        Extern = 19,
        Companies = 20,
        Persons = 21,
        Filter = 22,
    }

    /// <summary>
    /// Parent is 0, so an unset InfoAreaRelationType reads as Parent, since the enum has no
    /// separate empty value.
    /// </summary>
    public enum InfoAreaRelationType
    {
        Parent = 0,
        Child = 1,
        ToMany = 2,
        Indexed = 3,
        Extension = 4,
        SelfJoin = 5,
        Condition = 6,
        Reference = 7,
        Blocks = 8,
        RecordRelation = 9,
    }

    [Flags]
    public enum DataModelLinkFlags
    {
        None = 0,
        Obsolete = 0x1,
        /// <summary>
        /// Deprecated is the same bit as Obsolete (0x1).
        /// </summary>
        Deprecated = Obsolete,
        UseDefaultLink = 0x2,
        IsSemanticMetaModel = 0x4,
        HideInUI = 0x8,
        NotSuitable = 0x10,
    }

    /// <summary>
    /// There is no None member, and the three bits combine; for example, Client | SchemaItem = 0x5.
    /// </summary>
    [Flags]
    public enum InfoAreaVerticalTypes
    {
        Client = 0x1,
        OutlookAndWord = 0x2,
        SchemaItem = 0x4,
    }

    [Flags]
    public enum VerticalTypes
    {
        None = 0,
    }

    [Flags]
    public enum DataModelFieldAttribute
    {
        CrmConfiguration = 0x1,
    }

    [Flags]
    public enum TelephoneFieldFlags
    {
    }

    /// <summary>
    /// Key kinds combine as bits; for example, Primary | Unique = 0x5. There is no named empty
    /// value.
    /// </summary>
    [Flags]
    public enum KeyTypesMask
    {
        Primary = 0x1,
        RecId = 0x2,
        Unique = 0x4,
    }

    [Flags]
    public enum KeyFieldTypesMask
    {
        NoFlag = 0,
        Phonetic = 0x1,
    }

    /// <summary>
    /// Any is 0, the value an unset ExecuteReportRequest.FormatScope carries.
    /// </summary>
    public enum FormatScope
    {
        Any = 0,
        Private = 1,
        Public = 2,
        User = 3,
        SpecificUser = 4,
        Personal = 5,
        Original = 6,
        FullFormat = 7,
    }

    public enum GeminiFormat
    {
        FlagsField = 25,
    }

    public enum DatabaseType
    {
        SqlServer = 0,
        Oracle = 1,
        MariaDb = 2,
    }

    public enum ErrorCode
    {
        /// <summary>
        /// There is no member for 0, so a default ErrorCode has no name. InternalError is the only
        /// negative value.
        /// </summary>
        InternalError = -2,
        UserNotLoggedIn = 1,
        /// <summary>
        /// Codes 2 to 9 each name one password policy or password change condition.
        /// </summary>
        PasswordExpirationMaximumCycleLength = 2,
        PasswordExpirationMinimumCycleLength = 3,
        PasswordHistoryLength = 4,
        PasswordPolicyCountSpecial = 5,
        PasswordPolicyCountDigit = 6,
        PasswordPolicyMinimumLength = 7,
        PasswordChangeRequiredMismatch = 8,
        PasswordChangeRequiredInvalid = 9,
    }

    /// <summary>
    /// Values rise from Trace 0 to Fatal 6, so a numeric test such as severity &gt;=
    /// LogMessageSeverity.Warning matches Warning, Error, Critical and Fatal.
    /// </summary>
    public enum LogMessageSeverity
    {
        Trace = 0,
        DebugNotification = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
        Critical = 5,
        Fatal = 6,
    }

    /// <summary>
    /// Not flags: Write is the default 0, and each mode excludes the others.
    /// </summary>
    public enum AccessMode
    {
        Write = 0,
        Save = 1,
        Update = 2,
        Delete = 3,
    }

    /// <summary>
    /// Read is 0x2 here, while RightsFlags.Read and CheckRightsFlags.Read are 0x1, so a read bit
    /// cannot be copied between these enums by value.
    /// </summary>
    [Flags]
    public enum AccessType
    {
        None = 0,
        View = 0x1,
        Read = 0x2,
        Browse = 0x4,
    }

    /// <summary>
    /// There is no None member. All five bits together give 0x1F.
    /// </summary>
    [Flags]
    public enum CheckRightsFlags
    {
        Read = 0x1,
        Create = 0x2,
        Update = 0x4,
        Delete = 0x8,
        CheckWriteRight = 0x10,
    }

    [Flags]
    public enum TransactionFlags
    {
        None = 0,
    }

    public enum ProcessState
    {
        NotFound = 0,
        Active = 1,
        /// <summary>
        /// On is another name for Active (1); NotFound is the default 0.
        /// </summary>
        On = Active,
        Enabled = 2,
        Disabled = 3,
    }

    public enum MessageType
    {
        None = 0,
        Warning = 1,
    }

    /// <summary>
    /// Three kinds with two names each: User and RepUser are 0, Group and RepGroup are 1, and
    /// Resource and RepResource are 2.
    /// </summary>
    public enum SalesRepType
    {
        User = 0,
        RepUser = User,
        Group = 1,
        RepGroup = Group,
        Resource = 2,
        RepResource = Resource,
    }

    [Flags]
    public enum GetSalesRepsMask
    {
        /// <summary>
        /// All is 0x7, the three lowest bits; the enum names no single bits.
        /// </summary>
        All = 0x7,
    }

    /// <summary>
    /// Exclusive choices 0 to 3 with Dmy as the default. Flags that modify the format live apart in
    /// DateFormatFlagsType.
    /// </summary>
    public enum DateFormatType
    {
        Dmy = 0,
        Mdy = 1,
        Ymd = 2,
        Ydm = 3,
    }

    [Flags]
    public enum DateFormatFlagsType
    {
        /// <summary>
        /// Both flags can be set at once, giving 0x3; None is the empty set.
        /// </summary>
        None = 0,
        SingleDigitYear = 0x1,
        YearFourDigit = 0x2,
    }

    [Flags]
    public enum TimeFormatFlagsType
    {
        None = 0,
        Hour24 = 0x1,
    }

    public enum VersionStringType
    {
        Simple = 0,
        Path = 1,
        PatchLevel = 2,
        CurrentPatchHistory = 3,
    }

    [Flags]
    public enum CatalogEntryAccessRights
    {
        None = 0,
    }

    public enum ComputeDataType
    {
        Company = 0,
        Contact = 1,
        Issue = 2,
    }

    public enum TelephoneFindType
    {
        Phone = 0,
        Email = 1,
    }

    /// <summary>
    /// Used by RelationshipTreeRequest.Flags; both bits can be set together as 0x3, and there is no
    /// named empty value.
    /// </summary>
    [Flags]
    public enum RelationshipTreeMask
    {
        RelationshipOnly = 0x1,
        Reciprocal = 0x2,
    }

    public enum ConfigurationOptionType
    {
        PartialXml = 0,
        RgaAdressChecker = 1,
        AutomaticallyCreateExternalKey = 2,
        MultipleDocumentsAllowed = 3,
        AllPathsAreReadOnly = 4,
        ServerSerial = 5,
    }

    public enum ConfigurationSectionType
    {
        User = 0,
        Security = 1,
        Sections = 2,
        Catalogs = 3,
        FileExplorer = 4,
        MailMergeSecurityOptions = 5,
    }

    /// <summary>
    /// Values start at 2, so 0 and 1 have no name here, and the numbers are used exactly as given.
    /// </summary>
    public enum QueryInformationField
    {
        Type = 2,
        EntityId = 3,
        SharedWith = 4,
        UsedInfoAreaIds = 5,
        IsReadOnly = 6,
        Description = 7,
        Name = 8,
        OwnerUsername = 9,
        IsPrivate = 10,
        UsedFieldIds = 11,
        SharedToAll = 12,
    }

    /// <summary>
    /// These share names with CustomerDocumentFields but not numbers. ContentType is 4 here and 2
    /// there, LastModifiedByUser is 5 against 4, and ReadOnly appears only here, so map between the
    /// two by name.
    /// </summary>
    public enum DocumentFields
    {
        Name = 0,
        Keyword = 1,
        ReadOnly = 2,
        Filesize = 3,
        ContentType = 4,
        LastModifiedByUser = 5,
        LastModifiedDateTime = 6,
        CreatedDateTime = 7,
        CreatedByUser = 8,
    }

    public enum CustomerDocumentFields
    {
        Name = 0,
        Keyword = 1,
        ContentType = 2,
        Filesize = 3,
        LastModifiedByUser = 4,
        LastModifiedDateTime = 5,
        CreatedDateTime = 6,
        CreatedByUser = 7,
    }

    public enum DocumentLinkFields
    {
        IsMergeDataAvailable = 0,
    }

    public enum LoginFileFields
    {
        No = 0,
        Name = 1,
    }

    /// <summary>
    /// Only the numbers 1 and 55 are named; any other field number must be cast.
    /// </summary>
    public enum UserDataField
    {
        Name = 1,
        GuidForLauncher = 55,
    }

    /// <summary>
    /// Numbers 0 to 3 are named for process tracking. The three enums that follow each name only
    /// their value 0.
    /// </summary>
    public enum ProcessTrackingFields
    {
        User = 0,
        Text = 1,
        PredefinedProcessingStateId = 2,
        CurrentProcessingState = 3,
    }

    public enum ProcessTrackingState
    {
        InProcess = 0,
    }

    public enum PredefinedProcessingState
    {
        FileLocked = 0,
    }

    public enum MessageLabels
    {
        UnlockDocument = 0,
    }

    /// <summary>
    /// It declares no members, so ExecuteWorkflowRequest.Flags holds 0 unless a number is cast in.
    /// </summary>
    [Flags]
    public enum ExecuteFlag
    {
    }

    /// <summary>
    /// It declares no members; only the default 0 or cast integers can occur.
    /// </summary>
    public enum CertificateValueType
    {
    }

    public enum BlockingMode
    {
        /// <summary>
        /// None is the default 0, and Clone is 1.
        /// </summary>
        None = 0,
        Clone = 1,
    }
}
