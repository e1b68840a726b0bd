using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Codegenerated class as a subclass of BusinessObjectBase providing loose typed access to records.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("D1")]
    public class Documents : 
            update.Crm.BusinessObjects.BusinessObjectBase
    {
        /// <summary>The field ids of the info area, by the names the server jobs use.</summary>
        public enum Fields
        {
            Name = 6
        }

        /// <summary>
        /// Constructor which uses the default information area service.
        /// </summary>
		public Documents():
			base(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("D1"))
		{
		}

		/// <summary>
		/// Constructor which uses the specified service locator.
		/// </summary>
		public Documents(update.Lib.Contracts.Services.IServiceLocator services):
			this(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "D1"))
		{
		}

		/// <summary>
		/// Constructor which prepares record access using the specified service locator and referencing the specified record.
		/// </summary>
		public Documents(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId):
			this(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "D1"), recordId)
		{
		}

		/// <summary>
		/// Constructor which uses the specified info area service to access data.
		/// </summary>
        public Documents(
				update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea,
                string defaultsName = null
            ) :
			base (infoArea, defaultsName)
		{
        }

        /// <summary>
        /// Constructor which prepares record access using the specified info area service and referencing the specified record.
        /// </summary>
        public Documents(
				update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea,
                update.Crm.Contracts.RecordId recordId
            ) :
			base (infoArea, recordId)
		{
        }

		/// <summary>
		/// Constructor which selects the record from the specified business object.
		/// </summary>
		public Documents(
			update.Crm.Contracts.BusinessObjects.IBusinessObject bo
        ) :
			base(bo)
		{
        }

        /// <summary>
        /// Create a new instance without loaded record but using the correct service instance.
        /// </summary>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Documents(
                (update.Crm.Contracts.InfoAreaServices.IInfoAreaService)InfoArea);
        }

        /// <summary>
        /// StatNo
        /// </summary>
        public short StatNo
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
        /// SeqNo
        /// </summary>
        public int SeqNo
        {
            get
            {
                return this.GetInt32(1, 0);
            }
            set
            {
                this.Set(1, value);
            }
        }

        /// <summary>
        /// Document_Class
        /// </summary>
        public string DocClass
        {
            get
            {
                return this.Get(2);
            }
            set
            {
                this.Set(2, value);
            }
        }

        /// <summary>
        /// Transfer date
        /// </summary>
        public System.DateTime Date
        {
            get
            {
                return this.GetDate(3);
            }
            set
            {
                this.Set(3, value);
            }
        }

        /// <summary>
        /// OLE Object
        /// </summary>
        public bool OLE
        {
            get
            {
                return this.GetBoolean(4);
            }
            set
            {
                this.Set(4, value);
            }
        }

        /// <summary>
        /// Private (binary value)
        /// </summary>
        public bool Private
        {
            get
            {
                return this.GetBoolean(5);
            }
            set
            {
                this.Set(5, value);
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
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
        /// Keyword
        /// </summary>
        public string Keyword
        {
            get
            {
                return this.Get(7);
            }
            set
            {
                this.Set(7, value);
            }
        }

        /// <summary>
        /// Format
        /// </summary>
        public string Format
        {
            get
            {
                return this.Get(8);
            }
            set
            {
                this.Set(8, value);
            }
        }

        /// <summary>
        /// Server
        /// </summary>
        public string Server
        {
            get
            {
                return this.Get(9);
            }
            set
            {
                this.Set(9, value);
            }
        }

        /// <summary>
        /// Length of the document
        /// </summary>
        public int Length
        {
            get
            {
                return this.GetInt32(10, 0);
            }
            set
            {
                this.Set(10, value);
            }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public int OwnerID
        {
            get
            {
                return this.GetInt32(11, 0);
            }
            set
            {
                this.Set(11, value);
            }
        }

        /// <summary>
        /// New (date)
        /// </summary>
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
        /// Upd (date)
        /// </summary>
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
        /// Del (Indicator)
        /// </summary>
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
        /// No. of field modifications (Low Byte)
        /// </summary>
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
        /// Change number
        /// </summary>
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
        /// Free Alphanumeric 1
        /// </summary>
        public string FreeK1
        {
            get
            {
                return this.Get(17);
            }
            set
            {
                this.Set(17, value);
            }
        }

        /// <summary>
        /// Free Alphanumeric 2
        /// </summary>
        public string FreeK2
        {
            get
            {
                return this.Get(18);
            }
            set
            {
                this.Set(18, value);
            }
        }

        /// <summary>
        /// Free Alphanumeric 3
        /// </summary>
        public string FreeK3
        {
            get
            {
                return this.Get(19);
            }
            set
            {
                this.Set(19, value);
            }
        }

        /// <summary>
        /// Free Currency Field 1
        /// </summary>
        public string FreeC1
        {
            get
            {
                return this.Get(20);
            }
            set
            {
                this.Set(20, value);
            }
        }

        /// <summary>
        /// Free Currency Field 2
        /// </summary>
        public string FreeC2
        {
            get
            {
                return this.Get(21);
            }
            set
            {
                this.Set(21, value);
            }
        }

        /// <summary>
        /// Free Currency Field 3
        /// </summary>
        public string FreeC3
        {
            get
            {
                return this.Get(22);
            }
            set
            {
                this.Set(22, value);
            }
        }

        /// <summary>
        /// Free Decimal Field 1
        /// </summary>
        public double FreeDec1
        {
            get
            {
                return this.GetDouble(23);
            }
            set
            {
                this.Set(23, value);
            }
        }

        /// <summary>
        /// Free Decimal Field 2
        /// </summary>
        public double FreeDec2
        {
            get
            {
                return this.GetDouble(24);
            }
            set
            {
                this.Set(24, value);
            }
        }

        /// <summary>
        /// Free Decimal Field 3
        /// </summary>
        public double FreeDec3
        {
            get
            {
                return this.GetDouble(25);
            }
            set
            {
                this.Set(25, value);
            }
        }

        /// <summary>
        /// User Group (Owner)
        /// </summary>
        public int OwnerGrpID
        {
            get
            {
                return this.GetInt32(26, 0);
            }
            set
            {
                this.Set(26, value);
            }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public string Owner
        {
            get
            {
                return this.Get(27);
            }
            set
            {
                this.Set(27, value);
            }
        }

        /// <summary>
        /// User Group (Owner)
        /// </summary>
        public string OwnerGrp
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
        /// Read-only ?
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.GetBoolean(29);
            }
            set
            {
                this.Set(29, value);
            }
        }

        /// <summary>
        /// The document is encrypted and must be decrypted prior to use.
        /// </summary>
        public bool Encrypted
        {
            get
            {
                return this.GetBoolean(30);
            }
            set
            {
                this.Set(30, value);
            }
        }

        /// <summary>
        /// Content Type
        /// </summary>
        public string ContentType
        {
            get
            {
                return this.Get(31);
            }
            set
            {
                this.Set(31, value);
            }
        }

        /// <summary>
        /// New time
        /// </summary>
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
        /// Last updated time
        /// </summary>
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
        
        /// <summary>
        /// Document_key
        /// </summary>
        public string DocumentKey
        {
            get
            {
                return this.Get((int)InfoArea.KeySchema.DocumentKeyFieldId);
            }
            set
            {
                this.Set((int)InfoArea.KeySchema.DocumentKeyFieldId, value);
            }
        }

		/// <summary>
		/// Return the IInfoAreaService instance of the current business object.
		/// </summary>
		public new update.Crm.Contracts.InfoAreaServices.IDocumentsInfoAreaService InfoArea
        {
			get { 
				return (update.Crm.Contracts.InfoAreaServices.IDocumentsInfoAreaService)base.InfoArea;
			}
		}
	}
}
