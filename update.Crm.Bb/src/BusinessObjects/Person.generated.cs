namespace update.Crm.Bb.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.BusinessObjects;
    using update.Crm.Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("KP", Vertical = VerticalType.BtoB)]
    public class Person : update.Crm.BusinessObjects.Person
    {
        public Person() : base(BusinessObjectTools.GetInfoAreaService("KP")) { }

        public Person(IServiceLocator services): this(BusinessObjectTools.GetInfoAreaService(services, "KP")) { }

        public Person(IServiceLocator services, RecordId recordId): this(BusinessObjectTools.GetInfoAreaService(services, "KP"), recordId) { }

        public Person(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        public Person(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }

        public Person(IBusinessObject bo) : base(bo) { }

        public override IBusinessObject CreateInstance() { return new Person(InfoArea);}

        /// <summary>
        /// Vorbildung
        /// </summary>
        public string Qualification {
            get {
                return Get(1);
            }
            set {
                Set(1, value);
            }
        }

        /// <summary>
        /// Position
        /// </summary>
        public string JobTitle {
            get {
                return Get(5);
            }
            set {
                Set(5, value);
            }
        }

        public string Titlelong {
            get {
                return Get(53);
            }
            set {
                Set(53, value);
            }
        }

        public string Qualificationlong {
            get {
                return Get(54);
            }
            set {
                Set(54, value);
            }
        }

        public DateTime LastContact {
            get {
                return this.GetDate(57);
            }
            set {
                this.Set(57, value);
            }
        }

        public string SatisfLevel {
            get {
                return Get(58);
            }
            set {
                Set(58, value);
            }
        }

        public DateTime LvDatefr {
            get {
                return this.GetDate(73);
            }
            set {
                this.Set(73, value);
            }
        }

        public DateTime LvDateto {
            get {
                return this.GetDate(74);
            }
            set {
                this.Set(74, value);
            }
        }

        public DateTime LtDatefr {
            get {
                return this.GetDate(75);
            }
            set {
                this.Set(75, value);
            }
        }

        public DateTime LtDateto {
            get {
                return this.GetDate(76);
            }
            set {
                this.Set(76, value);
            }
        }

        public string Salutation2 {
            get {
                return Get(84);
            }
            set {
                Set(84, value);
            }
        }

        public string State {
            get {
                return Get(85);
            }
            set {
                Set(85, value);
            }
        }

        public string HomeZip {
            get {
                return Get(98);
            }
            set {
                Set(98, value);
            }
        }

        public string HomeCity {
            get {
                return Get(99);
            }
            set {
                Set(99, value);
            }
        }

        public string HomeStreet {
            get {
                return Get(100);
            }
            set {
                Set(100, value);
            }
        }

        public string HomeState {
            get {
                return Get(101);
            }
            set {
                Set(101, value);
            }
        }

        [BusinessObjectField("HomeE-mail")]
        public string HomeEmail {
            get {
                return Get(102);
            }
            set {
                Set(102, value);
            }
        }

        public short MergeCoGr {
            get {
                return this.GetInt16(103);
            }
            set {
                this.Set(103, value);
            }
        }

        public short MergePeGr {
            get {
                return this.GetInt16(105);
            }
            set {
                this.Set(105, value);
            }
        }

        public string TelExt {
            get {
                return Get(107);
            }
            set {
                Set(107, value);
            }
        }

        public string FaxExtension {
            get {
                return Get(108);
            }
            set {
                Set(108, value);
            }
        }

        public bool FreeL6 {
            get {
                return this.GetBoolean(113);
            }
            set {
                this.Set(113, value);
            }
        }

        public bool FreeL7 {
            get {
                return this.GetBoolean(114);
            }
            set {
                this.Set(114, value);
            }
        }

        public bool FreeL8 {
            get {
                return this.GetBoolean(115);
            }
            set {
                this.Set(115, value);
            }
        }

        public int Rep3ID {
            get {
                return this.GetInt32(153, 0);
            }
            set {
                this.Set(153, value);
            }
        }

        public int Rep4ID {
            get {
                return this.GetInt32(154, 0);
            }
            set {
                this.Set(154, value);
            }
        }

        public int Rep3GrpID {
            get {
                return this.GetInt32(155, 0);
            }
            set {
                this.Set(155, value);
            }
        }

        public int Rep4GrpID {
            get {
                return this.GetInt32(156, 0);
            }
            set {
                this.Set(156, value);
            }
        }

        public string Rep3 {
            get {
                return Get(157);
            }
            set {
                Set(157, value);
            }
        }

        public string Rep4 {
            get {
                return Get(158);
            }
            set {
                Set(158, value);
            }
        }

        public string Rep3Grp {
            get {
                return Get(159);
            }
            set {
                Set(159, value);
            }
        }

        public string Rep4Grp {
            get {
                return Get(160);
            }
            set {
                Set(160, value);
            }
        }
    }
}
