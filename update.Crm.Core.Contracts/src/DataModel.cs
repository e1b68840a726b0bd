/*
 * Declares the engine's data model contract and the objects that describe its parts. IDataModel
 * hands out IDataModelInfoArea objects by info area index. Each info area yields its fields, field
 * details, keys, links, reference fields and trigger fields, several of them through overloads
 * that take a checkRights flag. Editing pairs a lock API with Update: AcquireLock returns the
 * lock's record id, GetLock reports it, and ReleaseLock takes it back. Update applies an
 * UpdateRequest whose info area and field entries each carry an UpdateOperation.
 */
namespace update.Crm.Core.Contracts
{
    using System.Collections.Generic;
    using update.Crm.Core.Contracts.DataModel;

    /// <summary>The engine's data model: info areas (two-character ids such as FI, KP, MA), their numbered fields, keys and links.</summary>
    public interface IDataModel
    {
        IDataModelInfoArea[] GetInfoAreas(bool checkRights);

        IDataModelInfoArea GetInfoArea(int infoAreaIndex);

        InfoAreaLinkType GetInfoAreaLinkType(int sourceInfoAreaIndex, int targetInfoAreaIndex);

        string ResolvePlaceholders(string text, int languageNo);

        /// <summary>
        /// Each response pairs a found text with its usages, given as info area index and field id.
        /// </summary>
        IList<FindTextResponse> FindTexts(string text, int languageNo);

        InfoAreaEditorModel BuildEditorModel(int infoAreaIndex);

        FieldEditorModel BuildEditorModel(int infoAreaIndex, int fieldId);

        /// <summary>Locks the data model for editing; the record id of the lock.</summary>
        long AcquireLock();

        /// <summary>The record id of the current lock, or 0 when it is not locked.</summary>
        long GetLock();

        /// <summary>
        /// Takes the record id that AcquireLock returned.
        /// </summary>
        void ReleaseLock(long recordId);

        void Update(UpdateRequest request);
    }

    public interface IDataModelInfoArea
    {
        string InfoAreaId { get; }

        string InfoAreaIdBase { get; }

        int InfoAreaIndex { get; }

        string InfoAreaLabel { get; }

        string InfoAreaXmlName { get; }

        InfoAreaVerticalTypes Vertical { get; }

        bool HasPlausibilityTrigger { get; }

        /// <summary>
        /// One details object per requested field id; the single-id overload returns one.
        /// </summary>
        DataModelFieldDetails[] GetFieldDetails(int[] fieldIds);

        DataModelFieldDetails GetFieldDetails(int fieldId);

        DataModelField[] GetFields();

        DataModelField[] GetFields(bool checkRights);

        DataModelKey[] GetKeys();

        DataModelLink[] GetLinks();

        DataModelLink[] GetLinks(bool checkRights);

        /// <summary>
        /// These overloads take a target info area index, the second also a link id, to narrow the
        /// links returned.
        /// </summary>
        DataModelLink[] GetLinks(int infoAreaIndex, bool checkRights);

        DataModelLink[] GetLinks(int infoAreaIndex, int linkId, bool checkRights);

        DataModelReferenceField[] GetReferenceFields();

        InfoAreaRights GetRights();

        DataModelTriggerFields GetTriggerFields(DataModelGetTriggerFieldsOptions options);
    }

    /// <summary>
    /// The current user's rights on an info area. The constants name the same rights as <see cref="RightsFlags"/>
    /// for code that tests an info area's rights flags.
    /// </summary>
    public class InfoAreaRights
    {
        /// <summary>
        /// These constants are aliases of RightsFlags; Create and Change are the names for
        /// RightsFlags.New and RightsFlags.Update.
        /// </summary>
        public const RightsFlags View = RightsFlags.View;
        public const RightsFlags Read = RightsFlags.Read;
        public const RightsFlags Create = RightsFlags.New;
        public const RightsFlags Change = RightsFlags.Update;
        public const RightsFlags Private = RightsFlags.Private;
        public const RightsFlags Traverse = RightsFlags.Traverse;

        public bool AllowRead { get; set; }

        public bool ReadOnly { get; set; }

        public bool HideInFilterAndQuery { get; set; }

        public bool AllowUpdate { get; set; }

        public bool AllowNew { get; set; }

        public bool AllowDelete { get; set; }

        /// <summary>
        /// The HasConditional flags mark rights that hold only under conditions, which
        /// IReadCursor.CheckConditionalRights evaluates per field.
        /// </summary>
        public bool HasConditionalReadRight { get; set; }

        public bool HasConditionalUpdateRight { get; set; }

        public bool HasConditionalNewRight { get; set; }

        public bool HasConditionalDeleteRight { get; set; }
    }

    public class DataModelField
    {
        public int FieldId { get; set; }

        public string Label { get; set; }

        public string SqlName { get; set; }
    }

    public class DataModelFieldDetails
    {
        public int FieldId { get; set; }

        public int FieldIdBase { get; set; }

        public int FieldNumber { get; set; }

        public string XmlName { get; set; }

        public string Label { get; set; }

        public int Length { get; set; }

        public FieldDataType DataType { get; set; }

        /// <summary>
        /// CatalogNumber is the catalog behind a catalog field, in the numbering that ICatalogs
        /// methods take.
        /// </summary>
        public int CatalogNumber { get; set; }

        public int ParentCatalogFieldId { get; set; }

        public bool MustField { get; set; }

        public bool ViewRight { get; set; }

        public bool NewRight { get; set; }

        public bool UpdateRight { get; set; }

        public bool DeleteRight { get; set; }

        public bool NewCatalogRight { get; set; }

        public bool HasConditionalViewRights { get; set; }

        public bool HasContitionalUpdateRights { get; set; }

        public DataModelFieldAttribute Attributes { get; set; }

        /// <summary>The field's display format flags.</summary>
        public long Format { get; set; }

        public int[] FieldArrayFieldIds { get; set; }

        /// <summary>
        /// Names the fields that together make up a telephone number: main number, area code,
        /// country code and extension.
        /// </summary>
        public DataModelFieldTelephoneDetails TelephoneDetails { get; set; }

        public int JoindedInfoAreaIndex { get; set; }

        public int JoinedFieldId { get; set; }
    }

    public class DataModelFieldTelephoneDetails
    {
        public int TelephoneFieldId { get; set; }

        public int AreaCodeFieldId { get; set; }

        public int CountryCodeFieldId { get; set; }

        public int ExtensionFieldId { get; set; }

        public TelephoneFieldFlags Flags { get; set; }

        public int PrefixInfoAreaIndex { get; set; }

        public int TelephoneInfoAreaIndex { get; set; }
    }

    public class DataModelKey
    {
        public int KeyIndex { get; set; }

        /// <summary>
        /// KeyType and each KeyFieldType are masks, so one key can carry several type bits.
        /// </summary>
        public KeyTypesMask KeyType { get; set; }

        public bool IsAutoNumbered { get; set; }

        public DataModelKeyField[] KeyFields { get; set; }
    }

    public class DataModelKeyField
    {
        public int FieldId { get; set; }

        public KeyFieldTypesMask KeyFieldType { get; set; }
    }

    public class DataModelLink
    {
        public int LinkId { get; set; }

        public int ReverseLinkId { get; set; }

        public IDataModelInfoArea SourceInfoArea { get; set; }

        public IDataModelInfoArea DestinationInfoArea { get; set; }

        public InfoAreaLinkType LinkType { get; set; }

        public InfoAreaRelationType RelationType { get; set; }

        public DataModelLinkFlags Flags { get; set; }

        /// <summary>
        /// LinkFields pair source and target fields, and the key indexes name a key of each info
        /// area as in DataModelKey.KeyIndex.
        /// </summary>
        public DataModelLinkField[] LinkFields { get; set; }

        public int SourceKeyIndex { get; set; }

        public int DestinationKeyIndex { get; set; }

        public int KeySetLen { get; set; }
    }

    /// <summary>A field pair of a link; a negative field id stands for a fixed value.</summary>
    public class DataModelLinkField
    {
        public string SourceInfoAreaId { get; set; }

        public int SourceFieldId { get; set; }

        /// <summary>
        /// SourceValue and TargetValue carry the fixed value when the matching field id is
        /// negative.
        /// </summary>
        public string SourceValue { get; set; }

        public string TargetInfoAreaId { get; set; }

        public int TargetFieldId { get; set; }

        public string TargetValue { get; set; }
    }

    /// <summary>
    /// A field shown through a link: LinkId chooses the link, and ReferencedFieldLinks pair the
    /// fields of the referenced info area.
    /// </summary>
    public class DataModelReferenceField
    {
        public int FieldId { get; set; }

        public int LinkId { get; set; }

        public string ReferencedInfoAreaId { get; set; }

        public DataModelLinkField[] ReferencedFieldLinks { get; set; }

        public string ReferencedFieldFormat { get; set; }
    }

    public class DataModelGetTriggerFieldsOptions
    {
    }

    public class DataModelTriggerFields
    {
        public DataModelTriggerField[] Fields { get; set; }
    }

    public class DataModelTriggerField
    {
        public int FieldId { get; set; }

        public string TriggerName { get; set; }

        public string Filter { get; set; }
    }

    public class CoreFieldUid
    {
        public int InfoAreaIndex { get; set; }

        public int FieldId { get; set; }
    }

    public class LocalizedTexts
    {
        /// <summary>
        /// Key is a StatSeqNo, the packed station and sequence number, while each LocalizedText
        /// below keys by a plain long.
        /// </summary>
        public StatSeqNo Key { get; set; }

        public IList<LocalizedText> Texts { get; set; }
    }

    public class LocalizedText
    {
        public long Key { get; set; }

        /// <summary>
        /// One entry per language number, carrying both a Text and a DisplayText.
        /// </summary>
        public int LanguageNo { get; set; }

        public string Text { get; set; }

        public string DisplayText { get; set; }
    }

    public class InfoAreaEditorModel
    {
        public int InfoAreaIndex { get; set; }

        public int NumberOfTexts { get; set; }
    }

    public class FieldEditorModel
    {
        public int InfoAreaIndex { get; set; }

        public int FieldId { get; set; }

        public LocalizedTexts Label { get; set; }
    }

    public class UpdateRequest
    {
        public IList<InfoAreaUpdateRequest> InfoAreas { get; set; }
    }

    public class InfoAreaUpdateRequest
    {
        public string InfoAreaId { get; set; }

        public UpdateOperation Operation { get; set; }

        public IList<FieldUpdateRequest> Fields { get; set; }
    }

    public class FieldUpdateRequest
    {
        public int FieldId { get; set; }

        public UpdateOperation Operation { get; set; }

        public LocalizedTexts Label { get; set; }
    }
}

namespace update.Crm.Core.Contracts.DataModel
{
    using System.Collections.Generic;

    /// <summary>
    /// None is the zero value, so a request object created without setting Operation carries None.
    /// </summary>
    public enum UpdateOperation
    {
        None,
        Add,
        Update,
        Delete
    }

    public class FindTextResponse
    {
        public string Text { get; set; }

        /// <summary>
        /// Each usage names one field, as info area index and field id, that uses the found text.
        /// </summary>
        public IList<CoreFieldUid> Usages { get; set; }
    }
}
