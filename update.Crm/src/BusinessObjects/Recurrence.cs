namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Data;
    using update.Lib;
    using update.Lib.Extensions;
    using update.Crm.Extensions;
    
    /// <summary>
    /// Wiederholung
    /// Diese Wiederholung kann zu jeder zeitgebundenen Aufgabe erfasst werden. 
    /// So kann der Zeitverlauf einer Aufgabe anhand der Wiederholungsregeln eingesehen werden. 
    /// Im Administrationsdialog dieser Wiederholung kann diese auch bearbeitet werden.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObject("WH")]
    public class Recurrence : BusinessObjectBase
    {
        /// <summary>
        /// Erstellt ein neues Objekt vom Typ update.Crm.BusinessObjects.Recurrence.
        /// </summary>
        public Recurrence() : 
                base(BusinessObjectTools.GetInfoAreaService("WH"))
        {
        }

        /// <summary>
        /// Erstellt ein neues Objekt vom Typ update.Crm.BusinessObjects.Recurrence.
        /// </summary>
        public Recurrence(update.Lib.Contracts.Services.IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "WH"), default(string))
        {
        }
        
        /// <summary>
        /// Erstellt ein neues Objekt vom Typ update.Crm.BusinessObjects.Recurrence.
        /// </summary>
        public Recurrence(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "WH"), recordId)
        {
        }
        
        /// <summary>
        /// Erstellt ein neues Objekt vom Typ update.Crm.BusinessObjects.Recurrence.
        /// </summary>
        public Recurrence(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }
        
        /// <summary>
        /// Erstellt ein neues Objekt vom Typ update.Crm.BusinessObjects.Recurrence.
        /// </summary>
        public Recurrence(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
                base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Erstellt ein neues Objekt vom Typ update.Crm.BusinessObjects.Recurrence.
        /// </summary>
        public Recurrence(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
                base(bo)
        {
        }

        /// <summary>
        /// Erstellt eine neue Instanz des Typs update.Crm.BusinessObjects.Recurrence.
        /// </summary>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Recurrence(this.InfoArea);
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes cogr ab oder legt diesen fest.<br />
        /// Interner Wert: cogr.
        /// </summary>
        /// <value>Mandantengruppe</value>
        public short CoGr
        {
            get
            {
                return this.GetInt16(0);
            }
            set
            {
                this.Set(0, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes conr ab oder legt diesen fest.<br />
        /// Interner Wert: conr.
        /// </summary>
        /// <value>Mandant</value>
        public int CoNo
        {
            get
            {
                return this.GetInt32(1);
            }
            set
            {
                this.Set(1, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes pegrp ab oder legt diesen fest.<br />
        /// Interner Wert: pegrp.
        /// </summary>
        /// <value>Partnergruppe</value>
        public short PeGrp
        {
            get
            {
                return this.GetInt16(2);
            }
            set
            {
                this.Set(2, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes peno ab oder legt diesen fest.<br />
        /// Interner Wert: peno.
        /// </summary>
        /// <value>Partner</value>
        public int PeNo
        {
            get
            {
                return this.GetInt32(3);
            }
            set
            {
                this.Set(3, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes conostatno ab oder legt diesen fest.<br />
        /// Interner Wert: conostatno.
        /// </summary>
        /// <value>Bezugsobjekt Typ: F_RecurrenceContactNo_4</value>
        public short ContactStatNo
        {
            get
            {
                return this.GetInt16(4);
            }
            set
            {
                this.Set(4, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes contactno ab oder legt diesen fest.<br />
        /// Interner Wert: contactno.
        /// </summary>
        /// <value>Wiederholung Nr.</value>
        public int ContactNo
        {
            get
            {
                return this.GetInt32(5);
            }
            set
            {
                this.Set(5, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes interval ab oder legt diesen fest.<br />
        /// Interner Wert: interval.
        /// </summary>
        /// <value>Rhythmus</value>
        public string Interval
        {
            get
            {
                return this.Get(6);
            }
            set
            {
                this.Set(6, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes weekend ab oder legt diesen fest.<br />
        /// Interner Wert: weekend.
        /// </summary>
        /// <value>Wochenendtermine zulassen</value>
        public bool Weekend
        {
            get
            {
                return this.GetBoolean(7);
            }
            set
            {
                this.Set(7, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes holiday ab oder legt diesen fest.<br />
        /// Interner Wert: holiday.
        /// </summary>
        /// <value>Feiertagstermine zulassen</value>
        public bool Holiday
        {
            get
            {
                return this.GetBoolean(8);
            }
            set
            {
                this.Set(8, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes noalternative ab oder legt diesen fest.<br />
        /// Interner Wert: noalternative.
        /// </summary>
        /// <value>kein alternativer Termin</value>
        public bool NoAlternative
        {
            get
            {
                return this.GetBoolean(9);
            }
            set
            {
                this.Set(9, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes recurrencecount ab oder legt diesen fest.<br />
        /// Interner Wert: recurrencecount.
        /// </summary>
        /// <value>Wiederhlungen (Anzahl)</value>
        public int RecurrenceCount
        {
            get
            {
                return this.GetInt32(10);
            }
            set
            {
                this.Set(10, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes userrecurrencecount ab oder legt diesen fest.<br />
        /// Interner Wert: userrecurrencecount.
        /// </summary>
        /// <value>Wiederholung (Anzahl) einschränken</value>
        public bool UseRecurrenceCount
        {
            get
            {
                return this.GetBoolean(11);
            }
            set
            {
                this.Set(11, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes enddate ab oder legt diesen fest.<br />
        /// Interner Wert: enddate.
        /// </summary>
        /// <value>bis zum Datum</value>
        public System.DateTime EndDate
        {
            get
            {
                return this.GetDate(12);
            }
            set
            {
                this.Set(12, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes useenddate ab oder legt diesen fest.<br />
        /// Interner Wert: useenddate.
        /// </summary>
        /// <value>Wiederholung (bis zum Datum) einschr.</value>
        public bool UseEndDate
        {
            get
            {
                return this.GetBoolean(13);
            }
            set
            {
                this.Set(13, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes dailyrecurrence ab oder legt diesen fest.<br />
        /// Interner Wert: dailyrecurrence.
        /// </summary>
        /// <value>Alle x Tage</value>
        public int DailyRecurrence
        {
            get
            {
                return this.GetInt32(14);
            }
            set
            {
                this.Set(14, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes weeklyrecurrence ab oder legt diesen fest.<br />
        /// Interner Wert: weeklyrecurrence.
        /// </summary>
        /// <value>Alle x Wochen</value>
        public int WeeklyRecurrence
        {
            get
            {
                return this.GetInt32(15);
            }
            set
            {
                this.Set(15, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes monday ab oder legt diesen fest.<br />
        /// Interner Wert: monday.
        /// </summary>
        /// <value>Montag</value>
        public bool Monday
        {
            get
            {
                return this.GetBoolean(16);
            }
            set
            {
                this.Set(16, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes tuesday ab oder legt diesen fest.<br />
        /// Interner Wert: tuesday.
        /// </summary>
        /// <value>Dienstag</value>
        public bool Tuesday
        {
            get
            {
                return this.GetBoolean(17);
            }
            set
            {
                this.Set(17, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes wednesday ab oder legt diesen fest.<br />
        /// Interner Wert: wednesday.
        /// </summary>
        /// <value>Mittwoch</value>
        public bool Wednesday
        {
            get
            {
                return this.GetBoolean(18);
            }
            set
            {
                this.Set(18, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes thursday ab oder legt diesen fest.<br />
        /// Interner Wert: thursday.
        /// </summary>
        /// <value>Donnerstag</value>
        public bool Thursday
        {
            get
            {
                return this.GetBoolean(19);
            }
            set
            {
                this.Set(19, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes friday ab oder legt diesen fest.<br />
        /// Interner Wert: friday.
        /// </summary>
        /// <value>Freitag</value>
        public bool Friday
        {
            get
            {
                return this.GetBoolean(20);
            }
            set
            {
                this.Set(20, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes saturday ab oder legt diesen fest.<br />
        /// Interner Wert: saturday.
        /// </summary>
        /// <value>Samstag</value>
        public bool Saturday
        {
            get
            {
                return this.GetBoolean(21);
            }
            set
            {
                this.Set(21, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes sunday ab oder legt diesen fest.<br />
        /// Interner Wert: sunday.
        /// </summary>
        /// <value>Sonntag</value>
        public bool Sunday
        {
            get
            {
                return this.GetBoolean(22);
            }
            set
            {
                this.Set(22, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes monthlyrecurrence ab oder legt diesen fest.<br />
        /// Interner Wert: monthlyrecurrence.
        /// </summary>
        /// <value>Jeden x. Monat</value>
        public int MonthlyRecurrence
        {
            get
            {
                return this.GetInt32(23);
            }
            set
            {
                this.Set(23, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes monthlyrecurrencemonthday ab oder legt diesen fest.<br />
        /// Interner Wert: monthlyrecurrencemday.
        /// </summary>
        /// <value>Tag</value>
        public int MonthlyRecurrenceMonthday
        {
            get
            {
                return this.GetInt32(24);
            }
            set
            {
                this.Set(24, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes monthabsolute ab oder legt diesen fest.<br />
        /// Interner Wert: monthabsolute.
        /// </summary>
        /// <value>Optionsfeld MonthlyAbsolute</value>
        public bool MonthAbsolute
        {
            get
            {
                return this.GetBoolean(25);
            }
            set
            {
                this.Set(25, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes monthlyrecurrenceday ab oder legt diesen fest.<br />
        /// Interner Wert: monthlyrecurrenceday.
        /// </summary>
        /// <value>Tag</value>
        public string MonthlyRecurrenceDay
        {
            get
            {
                return this.Get(26);
            }
            set
            {
                this.Set(26, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes monthrelative ab oder legt diesen fest.<br />
        /// Interner Wert: monthrelative.
        /// </summary>
        /// <value>Optionsfeld MonthlyRelative</value>
        public bool MonthRelative
        {
            get
            {
                return this.GetBoolean(27);
            }
            set
            {
                this.Set(27, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes monthlyrecurrenceweekday ab oder legt diesen fest.<br />
        /// Interner Wert: monthlyrecurrenceweekday.
        /// </summary>
        /// <value>Wochentag</value>
        public string MonthlyRecurrenceWeekday
        {
            get
            {
                return this.Get(28);
            }
            set
            {
                this.Set(28, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes yearlyrecurrence ab oder legt diesen fest.<br />
        /// Interner Wert: yearlyrecurrence.
        /// </summary>
        /// <value>Jedes x. Jahr</value>
        public int YearlyRecurrence
        {
            get
            {
                return this.GetInt32(29);
            }
            set
            {
                this.Set(29, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes month ab oder legt diesen fest.<br />
        /// Interner Wert: month.
        /// </summary>
        /// <value>Monat</value>
        public string Month
        {
            get
            {
                return this.Get(30);
            }
            set
            {
                this.Set(30, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes yearlyrecurrencemonthday ab oder legt diesen fest.<br />
        /// Interner Wert: yearlyrecurrencemonthday.
        /// </summary>
        /// <value>Tag</value>
        public int YearlyRecurrenceMonthday
        {
            get
            {
                return this.GetInt32(31);
            }
            set
            {
                this.Set(31, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes yearabsolute ab oder legt diesen fest.<br />
        /// Interner Wert: yearabsolute.
        /// </summary>
        /// <value>Optionsfeld YearlyAbsolute</value>
        public bool YearAbsolute
        {
            get
            {
                return this.GetBoolean(32);
            }
            set
            {
                this.Set(32, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes yearlyrecurrenceday ab oder legt diesen fest.<br />
        /// Interner Wert: yearlyrecurrenceday.
        /// </summary>
        /// <value>Tag</value>
        public string YearlyRecurrenceDay
        {
            get
            {
                return this.Get(33);
            }
            set
            {
                this.Set(33, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes yearrelative ab oder legt diesen fest.<br />
        /// Interner Wert: yearrelative.
        /// </summary>
        /// <value>Optionsfeld YearlyRelative</value>
        public bool YearRelative
        {
            get
            {
                return this.GetBoolean(34);
            }
            set
            {
                this.Set(34, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes yearlyrecurrenceweekday ab oder legt diesen fest.<br />
        /// Interner Wert: yearlyrecurrenceweekday.
        /// </summary>
        /// <value>Wochentag</value>
        public string YearlyRecurrenceWeekday
        {
            get
            {
                return this.Get(35);
            }
            set
            {
                this.Set(35, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes new ab.<br />
        /// <br />
        /// </summary>
        /// <value>Erfasst am</value>
        public System.DateTime New
        {
            get
            {
                return this.GetDate(4010);
            }
            set
            {
                this.Set(4010, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes upd ab.<br />
        /// <br />
        /// </summary>
        /// <value>Aktualisiert am</value>
        public System.DateTime Upd
        {
            get
            {
                return this.GetDate(4011);
            }
            set
            {
                this.Set(4011, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes delcd ab.<br />
        /// <br />
        /// </summary>
        /// <value>Löschmarkierung</value>
        public bool DelCd
        {
            get
            {
                return this.GetBoolean(4013);
            }
            set
            {
                this.Set(4013, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes astnr ab.<br />
        /// <br />
        /// </summary>
        /// <value>Statusreservefeld_4012</value>
        public short Astnr
        {
            get
            {
                return this.GetInt16(4012);
            }
            set
            {
                this.Set(4012, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes cmcd ab.<br />
        /// <br />
        /// </summary>
        /// <value>Aktionsmarkierung</value>
        public bool CmCd
        {
            get
            {
                return this.GetBoolean(4014);
            }
            set
            {
                this.Set(4014, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes newtime ab.<br />
        /// <br />
        /// </summary>
        /// <value>der Zeit nach erfasst am um</value>
        public System.TimeSpan NewTime
        {
            get
            {
                return this.GetTime(4015);
            }
            set
            {
                this.Set(4015, value);
            }
        }

        /// <summary>
        /// Ruft den Wert des Datenfeldes updtime ab.<br />
        /// <br />
        /// </summary>
        /// <value>der Zeit nach Aktualisiert am um</value>
        public System.TimeSpan UpdTime
        {
            get
            {
                return this.GetTime(4016);
            }
            set
            {
                this.Set(4016, value);
            }
        }
    }
}
