using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract( Namespace = "http://schema.vendor.example/update.eight/data" )]
	[GeneratedCode( "update.xsd.codegenerator.wcf", "8.0" )]
	public class ImportCatalogServiceItemsResponse : IEquatable<ImportCatalogServiceItemsResponse>, ICloneable
	{
		public ImportCatalogServiceItemsResponse() { }

		public ImportCatalogServiceItemsResponse( bool succeeded, long firstId_Original, long lastId_Original, long firstId, long lastId, Int32[] catalogNumbers )
		{
			_succeeded = succeeded;
			_firstId_Original = firstId_Original;
			_lastId_Original = lastId_Original;
			_firstId = firstId;
			_lastId = lastId;
			_catalogNumbers = catalogNumbers;
		}

		/// <summary>The cloning ctor should only be used inside a derived classes MakeClone</summary>
		public ImportCatalogServiceItemsResponse( ImportCatalogServiceItemsResponse toClone )
		{
			this._succeeded = ObjectTools.Clone( toClone._succeeded );
			this._firstId_Original = ObjectTools.Clone( toClone._firstId_Original );
			this._lastId_Original = ObjectTools.Clone( toClone._lastId_Original );
			this._firstId = ObjectTools.Clone( toClone._firstId );
			this._lastId = ObjectTools.Clone( toClone._lastId );
			this._catalogNumbers = ObjectTools.Clone<Int32>( toClone._catalogNumbers, ObjectTools.Clone );
		}

		private bool _succeeded;
		[DataMember]
		public bool Succeeded
		{
			get { return this._succeeded; }
			set { this._succeeded = value; }
		}

		private long _firstId_Original;
		[DataMember]
		public long FirstId_Original
		{
			get { return this._firstId_Original; }
			set { this._firstId_Original = value; }
		}

		private long _lastId_Original;
		[DataMember]
		public long LastId_Original
		{
			get { return this._lastId_Original; }
			set { this._lastId_Original = value; }
		}

		private long _firstId;
		[DataMember]
		public long FirstId
		{
			get { return this._firstId; }
			set { this._firstId = value; }
		}

		private long _lastId;
		[DataMember]
		public long LastId
		{
			get { return this._lastId; }
			set { this._lastId = value; }
		}

		private Int32[] _catalogNumbers;
		[DataMember]
		public Int32[] CatalogNumbers
		{
			get { return this._catalogNumbers; }
			set { this._catalogNumbers = value; }
		}

		public bool Equals( ImportCatalogServiceItemsResponse other ) { return this.Equals( (object)other ); }

		protected bool IsEquals( ImportCatalogServiceItemsResponse other )
		{
			return 
				ObjectTools.Equals( this._succeeded , other._succeeded ) &&
				ObjectTools.Equals( this._firstId_Original , other._firstId_Original ) &&
				ObjectTools.Equals( this._lastId_Original , other._lastId_Original ) &&
				ObjectTools.Equals( this._firstId , other._firstId ) &&
				ObjectTools.Equals( this._lastId , other._lastId ) &&
				ObjectTools.Equals<Int32>( this._catalogNumbers , other._catalogNumbers , ObjectTools.Equals ) 
			;
		}

		public override bool Equals( object obj ) { ImportCatalogServiceItemsResponse h = obj as ImportCatalogServiceItemsResponse; return h != null && this.IsEquals( h ); }
		public override int GetHashCode()
		{
			return 
				ObjectTools.GetHashCode( this._succeeded ) + 
				ObjectTools.GetHashCode( this._firstId_Original ) + 
				ObjectTools.GetHashCode( this._lastId_Original ) + 
				ObjectTools.GetHashCode( this._firstId ) + 
				ObjectTools.GetHashCode( this._lastId ) + 
				ObjectTools.GetHashCode<Int32>( this._catalogNumbers , ObjectTools.GetHashCode ) + 
			0;
		}

		public void Apply( ImportCatalogServiceItemsResponse other )
		{
			this._succeeded = other._succeeded;
			this._firstId_Original = other._firstId_Original;
			this._lastId_Original = other._lastId_Original;
			this._firstId = other._firstId;
			this._lastId = other._lastId;
			this._catalogNumbers = other._catalogNumbers;
		}

		public void ApplyNonNulls( ImportCatalogServiceItemsResponse other )
		{
			this._succeeded = other._succeeded;
			this._firstId_Original = other._firstId_Original;
			this._lastId_Original = other._lastId_Original;
			this._firstId = other._firstId;
			this._lastId = other._lastId;
			this._catalogNumbers = other._catalogNumbers;
		}

		protected virtual Object MakeClone() { return new ImportCatalogServiceItemsResponse( this ); }
		public ImportCatalogServiceItemsResponse Clone() { return (ImportCatalogServiceItemsResponse)this.MakeClone(); }
		Object ICloneable.Clone() { return this.MakeClone(); }
	}


}
