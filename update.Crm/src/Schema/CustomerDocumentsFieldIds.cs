namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("D2")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class CustomerDocumentsFieldIds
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
        
        /// <summary>
        /// FirmaNu
        /// </summary>
        public const int Company = 12;
        
        /// <summary>
        /// AnsprNu
        /// </summary>
        public const int Person = 13;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int FreeK1 = 19;

        public const int FreeK2 = 20;

        public const int FreeK3 = 21;

        public const int FreeC1 = 22;

        public const int FreeC2 = 23;

        public const int FreeC3 = 24;

        public const int FreeDec1 = 25;

        public const int FreeDec2 = 26;

        public const int FreeDec3 = 27;

        public const int CoGrp = 28;

        public const int CoNo = 29;

        public const int PeGrp = 30;

        public const int PeNo = 31;

        public const int OwnerGrpID = 32;

        public const int Owner = 33;

        public const int OwnerGrp = 34;

        /// <summary>
        /// Enum Referenced: EncryptedType
        /// Original Order Encrypted</summary>
        public const int Encrypted = 35;

        /// <summary>
        /// Original Order ContentType</summary>
        public const int ContentType = 36;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
