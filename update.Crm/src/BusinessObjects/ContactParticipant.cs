namespace update.Crm.BusinessObjects {
    using update.Crm.Contracts.Catalogs;
    using update.Crm.Contracts;
    using update.Crm.Contracts.Exceptions;
    using update.Lib;
    using update.Crm.Extensions;
    using System.CodeDom.Compiler;
    using update.Crm.Contracts.BusinessObjects;
    using update.Lib.Contracts.Services;
    using update.Crm.Contracts.InfoAreaServices;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObjectAttribute("MB")]
    public class ContactParticipant : BusinessObjectBase {
        /// <summary>
        /// Creates an instance of ContactParticipant with InfoAreaService MB .
        /// </summary>
        public ContactParticipant() : 
                base(BusinessObjectTools.GetInfoAreaService("MB")) {
        }

        /// <summary>
        /// Creates an instance of ContactParticipant with InfoAreaService MB .
        /// </summary>
        /// <param name="services"></param>
        public ContactParticipant(IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "MB")) {
        }

        /// <summary>
        /// Creates an instance of ContactParticipant with InfoAreaService MB .
        /// </summary>
        /// <param name="services"></param>
        /// <param name="recordId">Selects the default values to use as new initial values in the business object.  Does not have to be 0 or set in the business object.</param>
        public ContactParticipant(IServiceLocator services, RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "MB"), recordId) {
        }

        /// <summary>
        /// Creates an instance of ContactParticipant using the InfoAreaInfo for InfoAreaId MB .
        /// </summary>
        /// <param name="infoArea">The InfoAreaInfo describing the BusinessObject.</param>
        /// <param name="defaultsName">The optional serialized form of the BusinessObject's initial values.  Does not have to be 0 or set in the business object.  </param>
        public ContactParticipant(IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName) {
        }

        /// <summary>
        /// Creates an instance of ContactParticipant using the InfoAreaInfo for InfoAreaId MB .
        /// </summary>
        /// <param name="infoArea">The InfoAreaInfo describing the BusinessObject.</param>
        /// <param name="recordId">Selects the default values to use as new initial values in the business object.  Does not have to be 0 or set in the business object.</param>
        public ContactParticipant(IInfoAreaService infoArea, RecordId recordId) : 
                base(infoArea, recordId) {
        }

        public ContactParticipant(IBusinessObject bo) : 
                base(bo) {
        }

        /// <summary>
        /// Creates a new instance of the BusinessObject.
        /// </summary>
        public override IBusinessObject CreateInstance() {
            return new ContactParticipant(this.InfoArea);
        }

        /// <summary>
        /// Company Group of the employee
        /// </summary>
        public short CoGrp {
            get {
                return this.GetInt16(((int)(FieldIds.CoGrp)));
            }
            set {
                this.Set(((int)(FieldIds.CoGrp)), value);
            }
        }

        /// <summary>
        /// Company number of the employee
        /// </summary>
        public int CoNo {
            get {
                return this.GetInt32(((int)(FieldIds.CoNo)), 0);
            }
            set {
                this.Set(((int)(FieldIds.CoNo)), value);
            }
        }

        /// <summary>
        /// Person group of the employee
        /// </summary>
        public short PeGrp {
            get {
                return this.GetInt16(((int)(FieldIds.PeGrp)));
            }
            set {
                this.Set(((int)(FieldIds.PeGrp)), value);
            }
        }

        /// <summary>
        /// Person number of the employee
        /// </summary>
        public int PeNo {
            get {
                return this.GetInt32(((int)(FieldIds.PeNo)), 0);
            }
            set {
                this.Set(((int)(FieldIds.PeNo)), value);
            }
        }

        /// <summary>
        /// Status number of the activity
        /// </summary>
        public short ContactStatNo {
            get {
                return this.GetInt16(((int)(FieldIds.ContactStatNo)));
            }
            set {
                this.Set(((int)(FieldIds.ContactStatNo)), value);
            }
        }

        /// <summary>
        /// Sequential number of the activity
        /// </summary>
        public int ContactSeqNo {
            get {
                return this.GetInt32(((int)(FieldIds.ContactSeqNo)), 0);
            }
            set {
                this.Set(((int)(FieldIds.ContactSeqNo)), value);
            }
        }

        /// <summary>
        /// Role of the employee in the activity
        /// </summary>
        public string PartType {
            get {
                return this.Get(((int)(FieldIds.PartType)));
            }
            set {
                this.Set(((int)(FieldIds.PartType)), value);
            }
        }

        /// <summary>
        /// The participation status.
        /// </summary>
        public string PartStatus {
            get {
                return this.Get(((int)(FieldIds.PartStatus)));
            }
            set {
                this.Set(((int)(FieldIds.PartStatus)), value);
            }
        }

        /// <summary>
        /// Creation date of data set
        /// </summary>
        public System.DateTime New {
            get {
                return this.GetDate(((int)(FieldIds.NewDateInt)));
            }
            set {
                this.Set(((int)(FieldIds.NewDateInt)), value);
            }
        }

        /// <summary>
        /// Update date of data set
        /// </summary>
        public System.DateTime Upd {
            get {
                return this.GetDate(((int)(FieldIds.Upd)));
            }
            set {
                this.Set(((int)(FieldIds.Upd)), value);
            }
        }

        /// <summary>
        /// Deleted flag
        /// </summary>
        public bool DelCd {
            get {
                return this.GetBoolean(((int)(FieldIds.DelCd)));
            }
            set {
                this.Set(((int)(FieldIds.DelCd)), value);
            }
        }

        /// <summary>
        /// Unique number of employee for synchronization
        /// </summary>
        public short Astnr {
            get {
                return this.GetInt16(((int)(FieldIds.Astnr)));
            }
            set {
                this.Set(((int)(FieldIds.Astnr)), value);
            }
        }

        public bool CmCd {
            get {
                return this.GetBoolean(((int)(FieldIds.CmCd)));
            }
            set {
                this.Set(((int)(FieldIds.CmCd)), value);
            }
        }

        /// <summary>
        /// Numeric value for DISCO&apos;s use
        /// </summary>
        public string SerialModificationFlag {
            get {
                return this.Get(((int)(FieldIds.SerialModificationFlag)));
            }
            set {
                this.Set(((int)(FieldIds.SerialModificationFlag)), value);
            }
        }

        /// <summary>
        /// Name of company
        /// </summary>
        public string Company {
            get {
                return this.Get(((int)(FieldIds.Company)));
            }
            set {
                this.Set(((int)(FieldIds.Company)), value);
            }
        }

        /// <summary>
        /// Name of employee
        /// </summary>
        public string Person {
            get {
                return this.Get(((int)(FieldIds.Person)));
            }
            set {
                this.Set(((int)(FieldIds.Person)), value);
            }
        }

        /// <summary>
        /// Creation time of data set
        /// </summary>
        public System.TimeSpan NewTime {
            get {
                return this.GetTime(((int)(FieldIds.NewTimeInt)));
            }
            set {
                this.Set(((int)(FieldIds.NewTimeInt)), value);
            }
        }

        /// <summary>
        /// Update time of data set
        /// </summary>
        public System.TimeSpan UpdTime {
            get {
                return this.GetTime(((int)(FieldIds.UpdTime)));
            }
            set {
                this.Set(((int)(FieldIds.UpdTime)), value);
            }
        }
        #region Defined Methods

        public bool ChangeParticipantState(ParticipationState newState) {
            if (this.RecordId.IsInvalid) {
                throw new InvalidOperationException("The RecordId needs to be set in order to change the pariticipation state.");
            }
            else if (!this.Read(((int)(FieldIds.PartStatus)))) {
                throw new RecordNotFoundException(this.Uid);
            }
            Assumes.IsTrue(this.CatalogValueEncoding == CatalogValueEncoding.ZeroBased);
            ParticipationState oldState = ((ParticipationState)(this.GetInt32(((int)(FieldIds.PartStatus)), 0)));
            if (newState == oldState) {
                return false; // both are the same, so skip this.
            }
            this.Set(((int)(FieldIds.PartStatus)), ((int)(newState)).ToString());
            this.Update();
            return true;
        }

        public bool ChangeParticipantType(ParticipationType newParticipationType) {
            if (this.RecordId.IsInvalid) {
                throw new InvalidOperationException("The RecordId needs to be set in order to change the pariticipation type.");
            }
            int previousSerialModificationFlag = this.GetInt32(((int)(FieldIds.SerialModificationFlag)), -1); // -1 == no previous value
            if (!this.Read(((int)(FieldIds.PartType)))) {
                throw new RecordNotFoundException(this.Uid);
            }
            Assumes.IsTrue(this.CatalogValueEncoding == CatalogValueEncoding.ZeroBased);
            ParticipationType oldParticipationType = ((ParticipationType)(this.GetInt32(((int)(FieldIds.PartType)), 0)));
            if (newParticipationType == oldParticipationType) {
                return false; // both are the same, so skip this.
            }
            if (previousSerialModificationFlag != -1) {
                // restore SerialModificationFlag.
                this.Set(((int)(FieldIds.SerialModificationFlag)), previousSerialModificationFlag);
            }
            this.Set(((int)(FieldIds.PartType)), ((int)(newParticipationType)).ToString());
            this.Update();
            return true;
        }
        #endregion

        private enum FieldIds {
            CoGrp = 0,
            CoNo = 1,
            PeGrp = 2,
            PeNo = 3,
            ContactStatNo = 4,
            ContactSeqNo = 5,
            PartType = 6,
            PartStatus = 7,
            SerialModificationFlag = 13,
            Company = 14,
            Person = 15,
            NewDateInt = 4010,
            Upd = 4011,
            Astnr = 4012,
            DelCd = 4013,
            CmCd = 4014,
            NewTimeInt = 4015,
            UpdTime = 4016,
        }
    }
}
