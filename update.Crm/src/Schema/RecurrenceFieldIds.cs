namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the Recurrence dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("WH")]
    public static class RecurrenceFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int CoGr = 0;
        
        /// <summary>library.fieldname</summary>
        public const int CoNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int PeGrp = 2;
        
        /// <summary>library.fieldname</summary>
        public const int PeNo = 3;
        
        /// <summary>library.fieldname</summary>
        public const int ContactStatNo = 4;
        
        /// <summary>library.fieldname</summary>
        public const int ContactNo = 5;
        
        /// <summary>library.fieldname</summary>
        public const int Interval = 6;
        
        /// <summary>library.fieldname</summary>
        public const int Weekend = 7;
        
        /// <summary>library.fieldname</summary>
        public const int Holiday = 8;
        
        /// <summary>library.fieldname</summary>
        public const int NoAlternative = 9;
        
        /// <summary>library.fieldname</summary>
        public const int RecurrenceCount = 10;
        
        /// <summary>library.fieldname</summary>
        public const int UseRecurrenceCount = 11;
        
        /// <summary>library.fieldname</summary>
        public const int EndDate = 12;
        
        /// <summary>library.fieldname</summary>
        public const int UseEndDate = 13;
        
        /// <summary>library.fieldname</summary>
        public const int DailyRecurrence = 14;
        
        /// <summary>library.fieldname</summary>
        public const int WeeklyRecurrence = 15;
        
        /// <summary>library.fieldname</summary>
        public const int Monday = 16;
        
        /// <summary>library.fieldname</summary>
        public const int Tuesday = 17;
        
        /// <summary>library.fieldname</summary>
        public const int Wednesday = 18;
        
        /// <summary>library.fieldname</summary>
        public const int Thursday = 19;
        
        /// <summary>library.fieldname</summary>
        public const int Friday = 20;
        
        /// <summary>library.fieldname</summary>
        public const int Saturday = 21;
        
        /// <summary>library.fieldname</summary>
        public const int Sunday = 22;
        
        /// <summary>library.fieldname</summary>
        public const int MonthlyRecurrence = 23;
        
        /// <summary>library.fieldname</summary>
        public const int MonthlyRecurrenceMonthday = 24;
        
        /// <summary>library.fieldname</summary>
        public const int MonthAbsolute = 25;
        
        /// <summary>library.fieldname</summary>
        public const int MonthlyRecurrenceDay = 26;
        
        /// <summary>library.fieldname</summary>
        public const int MonthRelative = 27;
        
        /// <summary>library.fieldname</summary>
        public const int MonthlyRecurrenceWeekday = 28;
        
        /// <summary>library.fieldname</summary>
        public const int YearlyRecurrence = 29;
        
        /// <summary>library.fieldname</summary>
        public const int Month = 30;
        
        /// <summary>library.fieldname</summary>
        public const int YearlyRecurrenceMonthday = 31;
        
        /// <summary>library.fieldname</summary>
        public const int YearAbsolute = 32;
        
        /// <summary>library.fieldname</summary>
        public const int YearlyRecurrenceDay = 33;
        
        /// <summary>library.fieldname</summary>
        public const int YearRelative = 34;
        
        /// <summary>library.fieldname</summary>
        public const int YearlyRecurrenceWeekday = 35;
        
        /// <summary>library.fieldname</summary>
        public const int New = 4010;
        
        /// <summary>library.fieldname</summary>
        public const int Upd = 4011;
        
        /// <summary>library.fieldname</summary>
        public const int DelCd = 4013;
        
        /// <summary>library.fieldname</summary>
        public const int Astnr = 4012;
        
        /// <summary>library.fieldname</summary>
        public const int CmCd = 4014;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
