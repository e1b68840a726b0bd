#pragma warning disable
namespace update.Crm.BusinessObjects
{
    using System;
    using update.Crm.Extensions;
    using update.Crm.Contracts.BusinessObjects;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Business object for info area TelEmail. 
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
    [BusinessObject("TN")]
    public class TelEmail : BusinessObjectBase
    {
        /// <summary>Initializes a new instance of the <see cref="TelEmail"/> class.</summary>
        public TelEmail() 
            : base(BusinessObjectTools.GetInfoAreaService("TN"))
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TelEmail"/> class.</summary>
        /// <param name="services">Service locator to use when resolving services.</param>
        public TelEmail(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "TN"), (string)null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TelEmail"/> class.</summary>
        /// <param name="services">Service locator to use when resolving services.</param>
        /// <param name="recordId">Record Id of record to get.</param>
        /// <remarks>Record Id can be invalid. To get get property IsValid, Reload, Load, Read and all other methods to work the 
        /// object must have a valid record Id.</remarks>
        public TelEmail(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) 
            : this(BusinessObjectTools.GetInfoAreaService(services, "TN"), recordId)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TelEmail"/> class.</summary>
        public TelEmail(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName=null) 
            : base(infoArea, defaultsName)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TelEmail"/> class.</summary>
        /// <param name="infoArea">Information area service.</param>
        /// <param name="recordId">Record Id of record to get.</param>
        /// <remarks>Record Id can be invalid. To get get property IsValid, Reload, Load, Read and all other methods to work the 
        /// object must have a valid record Id.</remarks>
        public TelEmail(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="TelEmail"/> class as new.</summary>
        /// <param name="bo"><see cref="BusinessObject"/> base object.</param>
        /// <remarks>New new business object where all properties and implementations are copied from <paramref name="bo"/>,
        /// but the record id of this business object is never valid.</remarks>
        public TelEmail(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
            : base(bo)
        {
        }

        /// <summary>Create a new instance of this BO.</summary>
        /// <returns>New instance.</returns>
        public override IBusinessObject CreateInstance()
        {
            return new TelEmail(InfoArea, (string)null);
        }
    
        /// <summary>Contact group</summary><remarks>Base Column: COAP-COGRP</remarks>
        public short CoGrp { get => this.GetInt16(0); set => this.Set(0, value); }
    
        /// <summary>Contact</summary><remarks>Base Column: COAP-CONR</remarks>
        public int CoNo { get => this.GetInt32(1, 0); set => this.Set(1, value); }
    
        /// <summary>Contact group</summary><remarks>Base Column: PEAP-PEGRP</remarks>
        public short PeGrp { get => this.GetInt16(2); set => this.Set(2, value); }
    
        /// <summary>Contact</summary><remarks>Base Column: PEAP-PENR</remarks>
        public int PeNo { get => this.GetInt32(3, 0); set => this.Set(3, value); }
    
        /// <summary>Link type</summary><remarks>Base Column: AP.Link-Typ</remarks>
        public string LinkType { get => this.Get(4006); set => this.Set(4006, value); }
    
        /// <summary>Field number</summary><remarks>Base Column: AP.FeldNr</remarks>
        public int Field { get => this.GetInt32(5, 0); set => this.Set(5, value); }
    
        /// <summary>Area code</summary><remarks>Base Column: AP.LKZ</remarks>
        public string CountryCode { get => this.Get(6); set => this.Set(6, value); }
    
        /// <summary>Area code</summary><remarks>Base Column: AP.VKZ</remarks>
        public string AreaCode { get => this.Get(7); set => this.Set(7, value); }
    
        /// <summary>Telephone</summary><remarks>Base Column: AP.Nummer</remarks>
        public string Tel { get => this.Get(8); set => this.Set(8, value); }
    
        /// <summary>Business E-mail</summary><remarks>Base Column: AP.EMail</remarks>
        [BusinessObjectField("TelEmail")]
        public string TelEmail_ { get => this.Get(9); set => this.Set(9, value); }
    
        /// <summary>New</summary><remarks>Base Column: N</remarks>
        public DateTime New { get => this.GetDate(4010); set => this.Set(4010, value); }
    
        /// <summary>Update</summary><remarks>Base Column: U</remarks>
        public DateTime Upd { get => this.GetDate(4011); set => this.Set(4011, value); }
    
        /// <summary>Deleted</summary><remarks>Base Column: DelCD</remarks>
        public bool DelCd { get => this.GetBoolean(4013); set => this.Set(4013, value); }
    
        /// <summary>User</summary><remarks>Base Column: AST</remarks>
        public short Astnr { get => this.GetInt16(4012); set => this.Set(4012, value); }
    
        /// <summary>Deletion marker</summary><remarks>Base Column: CM-FLAG</remarks>
        public bool CmCd { get => this.GetBoolean(4014); set => this.Set(4014, value); }
    
        /// <summary>Order state</summary><remarks>Base Column: AP.AstNo</remarks>
        public short LinkStatNo { get => this.GetInt16(4007); set => this.Set(4007, value); }
    
        /// <summary>Sequential number</summary><remarks>Base Column: AP.AseqNR</remarks>
        public int LinkSeqNo { get => this.GetInt32(4008, 0); set => this.Set(4008, value); }
    
        /// <summary>Table to link from</summary><remarks>Base Column: FROM.TableName</remarks>
        public string TableName { get => this.Get(17); set => this.Set(17, value); }
    
        /// <summary>Field name from record in linked table</summary><remarks>Base Column: FROM.FieldName</remarks>
        public string FieldName { get => this.Get(18); set => this.Set(18, value); }
    
        /// <summary>New hour</summary><remarks>Base Column: N-TIME</remarks>
        public TimeSpan NewTime { get => this.GetTime(4015); set => this.Set(4015, value); }
    
        /// <summary>Update hour</summary><remarks>Base Column: U-Time</remarks>
        public TimeSpan UpdTime { get => this.GetTime(4016); set => this.Set(4016, value); }
    }
}
#pragma warning restore
