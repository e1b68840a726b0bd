namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("D1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class DocumentsFieldIds
    {
        
        /// <summary>
        /// StaffelNu
        /// </summary>
        public const int StatNo = 0;
        
        /// <summary>
        /// VerkNu
        /// </summary>
        public const int SeqNo = 1;
        
        /// <summary>
        /// BelKlasse
        /// </summary>
        public const int DocClass = 2;
        
        /// <summary>
        /// Datum
        /// </summary>
        public const int Date = 3;

        /// <summary>
        /// Original Order OLE</summary>
        public const int OLE = 4;
        
        /// <summary>
        /// Enum Referenced: PrivateFlag
        /// Original Order Private</summary>
        public const int Private = 5;
        
        /// <summary>
        /// BelName
        /// </summary>
        public const int Name = 6;

        /// <summary>
        /// Original Order Keyword</summary>
        public const int Keyword = 7;

        /// <summary>
        /// Original Order Format</summary>
        public const int Format = 8;

        /// <summary>
        /// Original Order Server</summary>
        public const int Server = 9;

        /// <summary>
        /// Original Order Length</summary>
        public const int Length = 10;
        
        /// <summary>
        /// NuBelEint
        /// </summary>
        public const int OwnerID = 11;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int FreeK1 = 17;

        public const int FreeK2 = 18;

        public const int FreeK3 = 19;

        public const int FreeC1 = 20;

        public const int FreeC2 = 21;

        public const int FreeC3 = 22;

        public const int FreeDec1 = 23;

        public const int FreeDec2 = 24;

        public const int FreeDec3 = 25;

        public const int OwnerGrpID = 26;

        public const int Owner = 27;

        public const int OwnerGrp = 28;

        /// <summary>
        /// Enum Referenced: ReadOnlyFlag
        /// Original Order ReadOnly</summary>
        public const int ReadOnly = 29;

        /// <summary>
        /// Enum Referenced: EncryptedType
        /// Original Order Encrypted</summary>
        public const int Encrypted = 30;

        /// <summary>
        /// Original Order ContentType</summary>
        public const int ContentType = 31;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
